/*
 * Provider for one extension type that lists, reads, changes and deletes configs of that type.
 * Configs pass as object, so GetConfigType tells callers which concrete type to expect.
 */
using System;
using System.Collections.Generic;
using EltaTor;

namespace VeltaBex.GUI.Extension
{
    public interface IExtensionProvider
    {
        string TypeName { get; }
        string DisplayName { get; }
		ExtensionType ExtensionType { get; }
        void DeleteExtensions ( string [ ] ids , bool isRemoveRules ) ;
        List < ExtensionInfo > GetExtensionInfos ( ) ;
        /// <summary>
        /// Returns an ActionUrl for the given extension's details.
        /// </summary>
        ActionUrl GetExtensionDetailsUrl ( string id ) ;
        ExtensionGUIStatus GetExtensionStatus ( string id ) ;
        string GetLoggerName ( string id ) ;
        List < object > GetAllExtensionConfig ( ) ;
        object GetConfig ( string id ) ;
        Type GetConfigType ( ) ;
        bool ModifyConfig ( object configObj ) ;
        bool AddConfig ( object configObj ) ;
        bool RemoveConfig ( string id );
    }
}
