/*
 * Adds no filters of its own to the base grid paging properties.
 */
using EltaTor.Templates.Grid;

namespace ZenvoNo.GUI.Message
{
    class MessageTemplateGridFilterProperties : GridFilterProperties
    {
        public MessageTemplateGridFilterProperties()
        {
        }
    }
}
