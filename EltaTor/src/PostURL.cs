namespace EltaTor
{
    /// <summary>
    /// An action to post to or load: action, controller and route values.
    /// </summary>
    public class PostURL
    {
        public string Action { get; private set; }

        public string Controller { get; private set; }

        public object RouteValues { get; private set; }

        public PostURL(string action, string controller, object routeValues = null)
        {
            Action = action;
            Controller = controller;
            RouteValues = routeValues;
        }
    }
}
