/*
 * A client for the getWeather SOAP operation: the interface pairs BegingetWeather with
 * EndgetWeather, and WeatherWSSoapClient calls the service over BasicHttpBinding at the address of
 * the endpoint named WeatherWSSoap in the embedded ServiceReferences.ClientConfig. A caller
 * subscribes to getWeatherCompleted and then calls getWeatherAsync. InvokeAsync runs the Begin/End
 * pair and packs the returned string array into an object array. getWeatherCompletedEventArgs
 * receives that array, and its Result either unpacks the strings or rethrows the call's failure.
 */
namespace NotepadMainPage.WeatherWS {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Silverlight.Phone.ServiceReference", "3.7.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="http://WebXml.com.cn/", ConfigurationName="WeatherWS.WeatherWSSoap")]
    public interface WeatherWSSoap {
        
        /// <summary>
        /// AsyncPattern=true joins this Begin method and EndgetWeather into one operation,
        /// getWeather, and XmlSerializerFormat has XmlSerializer write and read its messages.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://WebXml.com.cn/getWeather", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        global::System.IAsyncResult BegingetWeather(string theCityCode, string theUserID, global::System.AsyncCallback callback, object asyncState);
        
        string[] EndgetWeather(global::System.IAsyncResult result);
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Silverlight.Phone.ServiceReference", "3.7.0.0")]
    public partial class getWeatherCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds one element: the string array that the end delegate in getWeatherAsync wraps.
        /// </summary>
        private object[] results;
        
        public getWeatherCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                // Throws when the call ended in an error or was cancelled, so a handler should
                // test Error and Cancelled before it reads Result.
                base.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Silverlight.Phone.ServiceReference", "3.7.0.0")]
    public partial class WeatherWSSoapClient : global::System.ServiceModel.ClientBase<NotepadMainPage.WeatherWS.WeatherWSSoap> {
        
        /// <summary>
        /// Reads the endpoint named WeatherWSSoap from ServiceReferences.ClientConfig, which the
        /// assembly embeds as the phone package holds it.
        /// </summary>
        public WeatherWSSoapClient() : 
                base(new global::System.ServiceModel.BasicHttpBinding(), new global::System.ServiceModel.EndpointAddress(ReadEndpointAddress("WeatherWSSoap"))) {
        }
        
        public event System.EventHandler<getWeatherCompletedEventArgs> getWeatherCompleted;
        
        /// <summary>
        /// getWeatherCompleted is raised on the SynchronizationContext of the caller.
        /// </summary>
        public void getWeatherAsync(string theCityCode, string theUserID) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => base.Channel.BegingetWeather(((string)(inValues[0])), ((string)(inValues[1])), callback, asyncState),
                new object[] {theCityCode, theUserID},
                result => new object[] {base.Channel.EndgetWeather(result)},
                state => {
                    InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                    // With no handler attached, the answer is dropped.
                    if ((this.getWeatherCompleted != null)) {
                        this.getWeatherCompleted(this, new getWeatherCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                    }
                },
                null);
        }
        
        private static string ReadEndpointAddress(string name) {
            using (global::System.IO.Stream config = typeof(WeatherWSSoapClient).Assembly.GetManifestResourceStream("ServiceReferences.ClientConfig")) {
                // Takes the first endpoint whose name attribute matches. If none matches, First
                // throws InvalidOperationException, so the constructor fails instead of building a
                // client.
                return global::System.Linq.Enumerable.First(global::System.Xml.Linq.XElement.Load(config).Descendants("endpoint"), e => (string)e.Attribute("name") == name).Attribute("address").Value;
            }
        }
    }
}
