/*
 * Names a GUI link as a header plus an action and controller pair, carried by data contract, as in
 * ExtensionInfo's details and call-info links.
 */
using System;
using GarmeNia.Util;
using System.Runtime.Serialization;
namespace VeltaBex.GUI
{
    [DataContract]
    public class ActionUrl
    {
        [DataMember]
        public string Header;
        [DataMember]
        public string Action;
        [DataMember]
        public string Controller;

        /// <summary>
        /// The parameterless constructor is private, so code outside the class must supply all
        /// three values.
        /// </summary>
        ActionUrl()
        {
        }

        public ActionUrl(string header, string action, string controller)
        {
            Header = header;
            Action = action;
            Controller = controller;
        }
    }
}
