namespace EltaTor.ConfigGenerator
{
    /// <summary>
    /// One error for one form field, set once when it is created.
    /// </summary>
    public class ValidationResult
    {
        public string PropertyName { get; private set; }
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Creates a new ValidationResult object.
        /// </summary>
        /// <param name="propertyName">Errorneous form field</param>
        /// <param name="errorMessage">Error message to display</param>
        public ValidationResult(string propertyName, string errorMessage)
        {
            this.PropertyName = propertyName;
            this.ErrorMessage = errorMessage;
        }
    }
}
