namespace TalnoTro.GUI
{
    /// <summary>
    /// JSON answer of the e-mail test: the result text ("Success", the SMTP status text, "Unsuccess" or "TimeOut").
    /// </summary>
    public class Success<T>
    {
        public Success(T result)
        {
            Result = result;
        }

        public T Result { get; set; }
    }
}
