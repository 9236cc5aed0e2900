/*
 * Marks a class as a MEF export under the object contract. As a metadata attribute, it publishes
 * PerCall, WCFServiceType and WCFContractType as export metadata, which lookups with metadata can
 * read.
 */
using System;
using System.ComponentModel.Composition;

namespace GarmeNia.WCF
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WCFServiceAttribute : ExportAttribute, IWCFContract
    {
        /// <summary>
        /// Both constructors leave PerCall set to true.
        /// </summary>
        private WCFServiceAttribute() : base(typeof(object)){
            this.PerCall = true;
        }

        public WCFServiceAttribute(Type serviceType, Type contractType) : this(){
            this.PerCall = true;
            this.WCFServiceType = serviceType;
            this.WCFContractType = contractType;
        }

        #region IWCFContract Members

        public bool PerCall { get; set; }

        public Type WCFServiceType { get; set; }

        public Type WCFContractType { get; set; }

        #endregion
    }
}
