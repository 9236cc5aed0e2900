using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace VeltaBex.GUI
{
    [DataContract]
    public class SearchCriteria<T> where T : class
    {
        public Expression<Func<T, bool>> SearchExpression { get; set; }

        [DataMember]
        public T SearchTemplate { get; private set; }

        [DataMember]
        public string General { get; private set; }

        /// <summary>
        /// The latest time a match may have; null keeps the search's own upper bound.
        /// </summary>
        [DataMember]
        public DateTime? DateTimeTo { get; set; }

        public SearchCriteria()
        {
            
        }

        public SearchCriteria(T searchTemplate, string general = null)
        {
            General = general;
            SearchTemplate = searchTemplate;
        }
    }
}
