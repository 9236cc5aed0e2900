namespace BrireRex.GUI.ViewModels
{
    /// <summary>
    /// Model of the SMSSelect view: the select element's name and id.
    /// </summary>
    public class SelectModel
    {
        public string Name { get; set; }
        public string ID { get; set; }
    }
}
