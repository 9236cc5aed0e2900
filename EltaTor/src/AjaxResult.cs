/*
 * JSON action result that sends one or more response strings and an error flag to the client.
 */
using System;
using System.Collections.Generic;

namespace EltaTor
{
    using System.Web.Mvc;

    [Serializable]
    public class AjaxResult : JsonResult
    {
        public Boolean IsError { get; set; }

        public String Response { get; set; }

        public List<String> Responses { get; set; }

        /// <summary>
        /// The first string becomes Response, or empty when the array is empty, and every string
        /// goes into Responses. Data takes a snapshot of the values, so reassigning IsError or
        /// Response later leaves the JSON unchanged.
        /// </summary>
        public AjaxResult(String[] responses, Boolean isError = false)
            : base()
        {
            string response = string.Empty;
            if (responses.Length > 0)
                response = responses[0];

            Responses = new List<string>();
            Responses.AddRange(responses);
            Response = response;
            IsError = isError;
            Data = new { IsError, Response, Responses };
        }

        public AjaxResult(String response, Boolean isError = false) : this(new [] { response }, isError)
        {
            
        }
    }
}
