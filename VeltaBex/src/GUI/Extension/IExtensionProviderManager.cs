/*
 * Extension operations keyed either by id or by extension type name. ExtensionAdded and
 * ExtensionRemoved events each carry a string in VoIPEventArgs.
 */
using System;
using System.Collections.Generic;
using Ozeki.VoIP;
using EltaTor;

namespace VeltaBex.GUI.Extension
{
    public interface IExtensionProviderManager
    {
        ExtensionInfo GetExtensionInfo ( string id ) ;
        List<ExtensionInfo> GetExtensionInfos();
        void DeleteExtensions(string[] ids, bool isRemoveRules);
        /// <summary>
        /// Two overloads: one takes the extension object, the other only its id.
        /// </summary>
        string GetLoggerName ( IExtensionBase extension ) ;
        string GetLoggerName(string id);
        ExtensionGUIStatus GetExtensionStatus ( string id ) ;

        event EventHandler<VoIPEventArgs<string>> ExtensionRemoved;
        event EventHandler<VoIPEventArgs<string>> ExtensionAdded;

        List < object > GetAllConfig ( string extensionType ) ;
        object GetConfig ( string id ) ;
        bool RemoveConfig ( string extensionId ) ;
        Type GetConfigType ( string extTypeName ) ;
        List < string > GetExtensionTypes ( ) ;
        /// <summary>
        /// Takes the config as object plus an extension type name, matching
        /// GetConfigType(extTypeName).
        /// </summary>
        bool ModifyConfig ( object configObj , string extTypeName ) ;
        bool AddConfig ( object configObj , string extTypeName ) ;
        ActionUrl GetExtensionDetailsUrl ( string extensionId ) ;

        bool IsOutsideLine(string displayName);

        /// <summary>
        /// Public entry points that take an extension name, declared beside the matching events.
        /// </summary>
        void OnExtensionRemoved(string name);
        void OnExtensionAdded(string name);
    }
}
