/*
 * Base dial-plan condition that serializes together with its SingleCondition and MultipleCondition
 * subtypes, which the KnownType and ConfigKnownType attributes register so a field typed as
 * Condition can hold either. On its own it matches every call and shows an empty label.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using VeltaBex.Config.DialPlan;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.DialPlan.Conditions
{
    [Serializable()]
    [DataContract()]
    [KnownType(typeof (SingleCondition))]
    [KnownType(typeof (MultipleCondition))]
    [ConfigKnownType(typeof(SingleCondition))]
    [ConfigKnownType(typeof(MultipleCondition))]
    public class Condition
    {
                
        [DataMember()]
        public string Name
        {
            get;
            set;
        }

        [OperationContract]
        public virtual string GetDisplayFormat()
        {
            return string.Empty;
        }

        public Condition()
        {
            Name = "";
        }

        public virtual bool Check(ConditionCheckArguments args)
        {
            return true;
        }

    }
}
