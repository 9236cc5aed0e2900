/*
 * Data access for address book groups, using the generic Dao base without additions.
 */
using VeltaBex.Config.Addressbook;
using GarmeNia.DAO;

namespace VeltaBex.Addressbook.Dao
{
    public class AddressbookGroupsDao : Dao<AddressbookGroup>
    {
    }
}
