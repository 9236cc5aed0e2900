/*
 * Grid filter type for the encryption keys grid; it adds nothing to GridFilterProperties.
 */
using EltaTor.Templates.Grid;

namespace ZenvoNo.GUI.EncryptionKeys
{
    class EncryptionKeysGridFilterProperties : GridFilterProperties
    {
    }
}
