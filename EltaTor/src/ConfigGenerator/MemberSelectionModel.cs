/*
 * Model for choosing members of an extension: the extensions that can be picked and those already
 * chosen, both as lists of strings. It can be built from the two lists or copied from any object
 * that has properties with the same two names.
 */
namespace EltaTor.ConfigGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using GarmeNia.WCF;

    public class MemberSelectionModel
    {
        public List<string> AvailableExtensions { get; set; }

        public List<string> CurrentExtensionMembers { get; set; }

        /// <summary>
        /// Stores the given list references as they are, including null.
        /// </summary>
        public MemberSelectionModel(
            List<string> availableExtensions,
            List<string> currentExtensionMembers)
        {
            this.AvailableExtensions = availableExtensions;
            this.CurrentExtensionMembers = currentExtensionMembers;
        }

        /// <summary>
        /// This constructor will look for a member listname = "AvailableExtensions" and "CurrentExtensionMembers" and add them accordingly
        /// </summary>
        /// <param name="modelObject"></param>
        public MemberSelectionModel(
            Object modelObject)
        {
            // The property is looked up by name on the runtime type, and the list starts empty
            // when it is absent. A present value is cast to List<string>, so a property of another
            // type throws InvalidCastException, and a null value stays null.
            if (modelObject.GetType().GetProperty("AvailableExtensions") != null)
                this.AvailableExtensions = (List<string>)modelObject.GetType().GetProperty("AvailableExtensions").GetValue(modelObject, null);
            else
                this.AvailableExtensions = new List<string>();

            // Same lookup and cast rules as for AvailableExtensions.
            if (modelObject.GetType().GetProperty("CurrentExtensionMembers") != null)
                this.CurrentExtensionMembers = (List<string>)modelObject.GetType().GetProperty("CurrentExtensionMembers").GetValue(modelObject, null);
            else
                this.CurrentExtensionMembers = new List<string>();

        }
    }
}
