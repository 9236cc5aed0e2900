/*
 * File formats an addressbook can use: CSV, XML or JSON.
 */
namespace VelraVia.Model
{
    enum AddressbookFileType
    {
        Csv,
        Xml,
        Json
    }
}
