namespace VeltaBex.AccessControl
{
    /// <summary>
    /// This interface is used in all implementers of IAccessControlledEntity to be injected into
    /// them in order to check eligibility in each place where an eligibility check is required based
    /// on the request arguments of the IAccessControlledEntity.
    /// Note, if userName is null, it means access control is disabled.
    /// </summary>
    public interface IAccessControlManager
    {
        /// <summary>
        /// Use this in each method in "MethodName" org "MethodName_ClassName" format, where
        /// MethodName is the name of the method, and ClassName is the short name of the containing
        /// class in order to identify the appropriate method ACLs.
        /// This uniform naming is necessary for being able to have a GUI that generates the right set of ACLs
        /// for all GUI-enabled configuration entities easily.
        /// The parameters are identified to the parameters in the original method with their 
        /// fully qualified names.
        /// </summary>
        bool IsEligible(string userName, string accessControlID,
                                string additionalAccessControlParam = null);
    }
}
