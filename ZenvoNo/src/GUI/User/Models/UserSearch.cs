/*
 * Stores user search criteria and converts them to and from one string of Key=Value; pairs.
 * ToString always writes all five keys in a fixed order, and FromString reads them back by key
 * name in any order.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace ZenvoNo.GUI.User.Models
{
    [DataContract]
    public class UserSearch
    {
        [DataMember]
        [StringLength(100)]
        public string LoginName;

        [StringLength(100)]
        [DataMember]
        public string FullName;

        [StringLength(100)]
        [DataMember]
        public string PhoneNumber;

        [DataMember]
        [StringLength(100)]
        public string NumberOfDevices;

        [StringLength(100)]
        [DataMember]
        public string Status;

        /// <summary>
        /// Null fields are written with an empty value, for example
        /// "LoginName=bob;FullName=;PhoneNumber=;NumberOfDevices=;Status=;".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("LoginName={0};", LoginName);
            sb.AppendFormat("FullName={0};", FullName);
            sb.AppendFormat("PhoneNumber={0};", PhoneNumber);
            sb.AppendFormat("NumberOfDevices={0};", NumberOfDevices);
            sb.AppendFormat("Status={0};", Status);

            return sb.ToString();
        }

        /// <summary>
        /// Splits on ';' and then on '='. "LoginName=bob;Status=On;" gives the pairs
        /// "LoginName=bob", "Status=On" and "", and the empty one is skipped. Unknown keys are
        /// ignored, "FullName=" sets an empty string instead of leaving null, and only the text
        /// before a second '=' in a value is kept. A null search throws.
        /// </summary>
        public static UserSearch FromString(string search)
        {
            UserSearch dest = new UserSearch();

            string[] split = search.Split(';');
            if (split.Length == 0) return dest;

            string[] item;
            foreach (string pair in split)
            {
                item = pair.Split('=');
                if (item.Length < 2) continue;

                item[1] = item[1].Trim(';');

                switch (item[0])
                {
                    case "LoginName":
                        dest.LoginName = item[1];
                        break;

                    case "FullName":
                        dest.FullName = item[1];
                        break;

                    case "PhoneNumber":
                        dest.PhoneNumber = item[1];
                        break;

                    case "NumberOfDevices":
                        dest.NumberOfDevices = item[1];
                        break;

                    case "Status":
                        dest.Status = item[1];
                        break;
                }
            }
            return dest;
        }
    }
}
