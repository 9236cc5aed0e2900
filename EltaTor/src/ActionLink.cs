/*
 * Describes a navigation link as a label, an action and an optional controller, with untyped route
 * values and a dictionary of HTML attributes kept alongside. Only Label, Action and Controller are
 * data-contract members. Equality and hashing also use only these three, so two links that differ
 * only in route values or HTML attributes count as equal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace EltaTor
{
    [Serializable]
    [DataContract]
    public class ActionLink : IEquatable<ActionLink>
    {
        /// <summary>
        /// A backing field is used because [NonSerialized] can only be placed on fields, so binary
        /// serialization skips the route values.
        /// </summary>
        [NonSerialized][XmlIgnore]
        private object routeValues;

        [DataMember]
        public string Label { get; private set; }

        [DataMember]
        public string Action { get; private set; }

        [DataMember]
        public string Controller { get; private set; }


        public Object RouteValues
        {
            get { return routeValues; }
            private set { routeValues = value; }
        }

        [XmlIgnore]
        public Dictionary<string, object> HtmlAttributes { get; private set; }

        /// <summary>
        /// The public constructor chains here, so HtmlAttributes is never null after construction.
        /// </summary>
        private ActionLink()
        {
            this.HtmlAttributes = new Dictionary<string, object>();
        }

        public ActionLink(string label, string action, string controller = null, object routeValues = null ):this()
        {
            this.Label = label;
            this.Action = action;
            this.Controller = controller;
            this.RouteValues = routeValues;
        }

        public override bool Equals(object obj)
        {
            ActionLink other = obj as ActionLink;
            if(other == null)
                return false;
            return Equals(other);
        }

        public override int GetHashCode()
        {
           // Uses the same three fields as Equals, so equal links hash alike; a null Controller
           // adds 0 to the sum.
           return Label.GetHashCode() + Action.GetHashCode() + (Controller != null ? Controller.GetHashCode() : 0);
        }

        /// <summary>
        /// String operators compare ordinally and case-sensitively, so "Home" and "home" are
        /// different labels.
        /// </summary>
        public bool Equals(ActionLink other)
        {
            if(other.Action != this.Action) return false;

            if (other.Label != this.Label) return false;

            if (other.Controller != this.Controller) return false;

            return true;
        }
    }

}
