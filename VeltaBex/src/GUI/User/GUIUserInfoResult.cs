/*
 * Pairs a row count with a list of UserConfig entries for data-contract transfer; the only
 * constructor sets both from its arguments.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.GUI;

namespace VeltaBex.GUI.User
{
    [DataContract]
    public class GUIUserInfoResult
    {
        [DataMember]
        public int RowCount;

        [DataMember]
        public List<UserConfig> UserInfos;

        public GUIUserInfoResult(int rowCount, List<UserConfig> userInfos)
        {
            RowCount = rowCount;
            UserInfos = userInfos;
        }
    }
}
