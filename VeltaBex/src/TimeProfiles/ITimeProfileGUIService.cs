/*
 * WCF contract for the time profile GUI, adding grid-filtered paging and checks of a rule's time
 * profile against a date.
 */
using VeltaBex.Config.TimeProfiles;
using VeltaBex.GUI;
using VeltaBex.GUI.Abstract;
using EltaTor.Templates.Grid;
using System;
using System.ServiceModel;

namespace VeltaBex.TimeProfiles
{
    [ServiceContract]
    public interface ITimeProfileGUIService : IEntityConfigGUIService<TimeProfile>
    {
        [OperationContract]
        PageResult<TimeProfile> GetPage(GridFilterProperties properties);

        /// <summary>
        /// Takes the date as a string, and the next method takes a DateTime; WCF needs distinct
        /// names here.
        /// </summary>
        [OperationContract]
        bool CheckTimeProfileFromString(string ruleTimeProfile, string checkDate);

        [OperationContract]
        bool CheckTimeProfileFromDate(string ruleTimeProfile, DateTime checkDate);
    }
}
