/*
 * Runs the user's dial plan script for each routed call and turns its return value into a routing
 * decision. The constructor adds the host classes to the engine inherited from the base service.
 * GetDestination and Test then rebuild the prelude of named service instances, set a routeInfo
 * parameter and execute the script. Both work under one lock because they change the same engine
 * state. SetJavascriptRoutingInterception adds this object to, or removes it from, the dial plan
 * provider's interceptors. GetJavascript returns the class and prelude text that the editor shows.
 */
namespace VelneZa.DialPlan
{
    using System;
    using System.Collections.Generic;

    using VelneZa.GUI;
    using Ozeki.VoIP;
    using Ozeki.VoIP.PBX;
    using Ozeki.VoIP.PBX.Dialplan;

    using VelneZa.GUI.Models;
    using VelneZa.JsEngine;
    using VelneZa.JsEngine.Classes;

    using VeltaBex;
    using GarmeNia.ServiceLocator;
    using System.ComponentModel.Composition;
    using System.Text.RegularExpressions;

    [Export(typeof(IDialPlanJavascriptRoutingInterceptor))]
    public class DialPlanJavascriptRoutingInterceptor : AbstractJavascriptEditorService, ICallRoutingInterceptor, IDialPlanJavascriptRoutingInterceptor
    {
        /// <summary>
        /// The host classes are kept as fields, besides being added to the engine, so
        /// AddCustomJavascript can create named instances from them.
        /// </summary>
        private CountryCodeJsClass countryCodeJsClass;

        private ExtensionJsClass extensionJsClass;

        private UserJsClass userJsClass;

        private RouteInfoJsClass routeInfoJsClass;

        /// <summary>
        /// Its Entries collect console.log output. Test clears them before each run and returns
        /// them with the result.
        /// </summary>
        private ConsoleJsClass consoleJsClass;

        private AddressbookJsClass addressbookJsClass;

        private IPhoneSystemDialplanProvider phoneSystemDialplanProvider;

        /// <summary>
        /// The engine's code, prelude and routeInfo parameter are reset on every run. Without this
        /// lock, a live route and an editor test could execute with each other's settings.
        /// </summary>
        private readonly object engineLock = new object();

        public string Name { get; private set; }

        public DialPlanJavascriptRoutingInterceptor()
        {
            this.Name = "Javascript Routing Interceptor";
            this.phoneSystemDialplanProvider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
            // Relies on jsEngine, which the base constructor has already created and loaded with
            // the saved script.
            this.InitClasses();
        }

        /// <summary>
        /// Returns null when the script gives nothing back or throws. Returns a RejectDestination
        /// when the script sets DisconnectCall. Otherwise returns a Destination built from the
        /// script's dialed number, caller ID and ring time. Script errors are logged rather than
        /// thrown to the caller.
        /// </summary>
        public IDialplanResult GetDestination(RouteInfo routeInfo)
        {
            lock (this.engineLock)
            {
            try
            {
                // Built in run form, with console and without the GUI routeInfo instance, because
                // routeInfo comes in as a real parameter on the next line.
                this.AddCustomJavascript(false);
                this.jsEngine.SetParameter("routeInfo", new RouteInfoJsModel(routeInfo));
                var destinationJsModel = this.jsEngine.Execute<DestinationJsModel>();

                if (destinationJsModel == null)
                {
                    return null;
                }

                if (destinationJsModel.DisconnectCall)
                {
                    return new RejectDestination();
                }

                return new Destination(new DialInfo(destinationJsModel.DialedNumber, destinationJsModel.CallerID)) { RingTime = destinationJsModel.RingTime };
            }
            catch (Exception ex)
            {
                this.logger.ErrorFormat("Error occured during the evaluation of the built-in javascript interceptor: {0}", ex.Message);
                this.logger.ErrorFormat("Check your javascript interception code for possible errors. Use the test function to validate your code.");
            }
            }

            return null;
        }

        public override string JavascriptSourceFileName
        {
            get { return "DialPlanInterceptor"; }
        }

        /// <summary>
        /// Switches the engine's prelude to its GUI form, with a routeInfo instance instead of
        /// console. It stays that way until the next run rebuilds it, which is why both run paths
        /// call AddCustomJavascript first.
        /// </summary>
        public override string GetJavascript()
        {
            this.AddCustomJavascript(true);

            var javascriptSource = string.Empty;

            foreach (var @class in this.jsEngine.Classes)
            {
                javascriptSource += @class.ToJsClass();
                javascriptSource += Environment.NewLine;
            }

            javascriptSource += this.jsEngine.AdditionalJavascript;
            javascriptSource += Environment.NewLine;

            return javascriptSource;
        }

        /// <summary>
        /// Runs the submitted script against a route built from the form values, then puts the
        /// saved code back, so a test does not replace the code used for real calls. A
        /// NullReferenceException, as when the script returns nothing and ToString is called on
        /// null, counts as a success: the call is left to the normal dial plan. Any other error is
        /// returned with its engine line number mapped back to the user's script.
        /// </summary>
        public override TestResultModel Test(Dictionary<string, object> values)
        {
            lock (this.engineLock)
            {
            var oldCode = this.jsEngine.JsCode;

            try
            {
                // All four keys are required. A missing key returns a failure before the engine is
                // touched.
                if (!values.ContainsKey("CallerId") || !values.ContainsKey("DialedNumber") || !values.ContainsKey("javascriptSource") || !values.ContainsKey("CallState"))
                {
                    return new TestResultModel(false, "All routing values must be specified.", null);
                }

                var routeInfoJsModel = new RouteInfoJsModel(values["CallerId"].ToString(), values["DialedNumber"].ToString(), values["CallState"].ToString());

                this.AddCustomJavascript(false);
                this.jsEngine.SetParameter("routeInfo", routeInfoJsModel);
                this.jsEngine.JsCode = values["javascriptSource"].ToString();
                // Cleared so the returned entries come from this run only.
                this.consoleJsClass.Entries.Clear();

                var destinationJsModel = this.jsEngine.Execute<DestinationJsModel>();
                // Throws NullReferenceException when the script returned no destination; the catch
                // below turns this into the "No destination returned" message.
                var result = destinationJsModel.ToString();

                this.jsEngine.JsCode = oldCode;

                return new TestResultModel(true, result, this.consoleJsClass.Entries);
            }
            catch (Exception ex)
            {
                // Restored before any other handling, so the saved code is back even when the
                // error path fails.
                this.jsEngine.JsCode = oldCode;

                if (ex is NullReferenceException)
                {
                    return new TestResultModel(true, "No destination returned. The call will be routed by the dial plan in Ozeki Phone System XE.", this.consoleJsClass.Entries);
                }

                var message = ex.Message;

                try
                {
                    // Engine line numbers count the prelude lines as well. Subtracting its newline
                    // count maps them to the user's script. For example, a 40-newline prelude and
                    // "Line 45:" gives "Line 5:". GetJavascript also switches the prelude to GUI
                    // form.
                    if (message.Contains("Line "))
                    {
                        var regex = new Regex("Line (\\d+):");
                        var match = regex.Match(message);

                        if (match.Success)
                        {
                            int line;
                            if (int.TryParse(match.Groups[1].ToString(), out line))
                            {
                                message = message.Replace(line.ToString(), (line - (GetJavascript().Split('\n').Length - 1)).ToString());
                            }
                        }
                    }
                }
                catch
                {
                }

                return new TestResultModel(false, message, this.consoleJsClass.Entries);
            }
            }
        }

        /// <summary>
        /// Registers or unregisters this same object, whose GetDestination runs the script, with
        /// the phone system's dial plan provider.
        /// </summary>
        public void SetJavascriptRoutingInterception(bool enabled)
        {
            if(enabled)
            {
                this.phoneSystemDialplanProvider.RegisterInterceptor(this);
            }
            else
            {
                this.phoneSystemDialplanProvider.UnregisterInterceptor(this);
            }
        }

        /// <summary>
        /// DestinationJsClass is only added to the engine, not kept as a field, because nothing
        /// here creates a named instance of it.
        /// </summary>
        private void InitClasses()
        {
            this.countryCodeJsClass = new CountryCodeJsClass();
            this.jsEngine.Classes.Add(this.countryCodeJsClass);

            this.extensionJsClass = new ExtensionJsClass();
            this.jsEngine.Classes.Add(this.extensionJsClass);

            this.userJsClass = new UserJsClass();
            this.jsEngine.Classes.Add(this.userJsClass);

            this.routeInfoJsClass = new RouteInfoJsClass();
            this.jsEngine.Classes.Add(this.routeInfoJsClass);

            this.consoleJsClass = new ConsoleJsClass();
            this.jsEngine.Classes.Add(this.consoleJsClass);

            this.addressbookJsClass = new AddressbookJsClass();
            this.jsEngine.Classes.Add(this.addressbookJsClass);

            this.jsEngine.Classes.Add(new DestinationJsClass());
        }

        /// <summary>
        /// Sets the prelude to null first, so repeated calls rebuild it rather than piling up
        /// instances. The four service instances are always added. forGui chooses between a
        /// routeInfo instance for the editor listing and a console instance for real runs, where
        /// routeInfo is passed as a parameter instead.
        /// </summary>
        private void AddCustomJavascript(bool forGui)
        {
            this.jsEngine.AdditionalJavascript = null;

            this.jsEngine.AdditionalJavascript += this.countryCodeJsClass.CreateInstance("CountryCodeService");
            this.jsEngine.AdditionalJavascript += this.extensionJsClass.CreateInstance("ExtensionInfoService");
            this.jsEngine.AdditionalJavascript += this.userJsClass.CreateInstance("UserInfoService");
            this.jsEngine.AdditionalJavascript += this.addressbookJsClass.CreateInstance("AddressbookInfoService");

            if (forGui)
            {
                this.jsEngine.AdditionalJavascript += this.routeInfoJsClass.CreateInstance("routeInfo");
            }
            else
            {
                this.jsEngine.AdditionalJavascript += this.consoleJsClass.CreateInstance("console");
            }      
        }
    }
}
