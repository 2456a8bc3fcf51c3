// Stand-in for the WeatherWS SOAP web service that NotepadMainPage asks for the weather, which can't
// be reached from here: it answers getWeather on localhost, at the address that
// src/ServiceReferences.ClientConfig gives, from the few cities in cities.txt.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace WeatherWS
{
    public static class WeatherService
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ws = "http://WebXml.com.cn/";

        public static void Main()
        {
            Console.WriteLine("天气服务在 " + Start().Prefixes.First());
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(new Uri(Read("ServiceReferences.ClientConfig").Descendants("endpoint").First().Attribute("address").Value).GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            Task.Run(() => Serve(listener));
            return listener;
        }

        /// <summary>
        /// The service's array: 0 province and city, 1 city, 2 code, 3 update time, 4 today's
        /// conditions, 5 UV and air, 6 advice, 7 date and weather, 8 temperature, 9 wind, 10 and 11
        /// icons. A city that isn't held gets one element.
        /// </summary>
        public static string[] GetWeather(string theCityCode, DateTime now)
        {
            using (var cities = new StreamReader(typeof(WeatherService).Assembly.GetManifestResourceStream("cities.txt")))
            {
                foreach (string[] f in cities.ReadToEnd().Split('\n').Where(line => line != "" && !line.StartsWith("#")).Select(line => line.Split('\t')))
                {
                    if (f[1] == theCityCode || f[2] == theCityCode)
                        return new[] { f[0], f[1], f[2], now.ToString("yyyy/M/d H:mm:ss"), f[3], f[4], f[5], now.ToString("M月d日 ") + f[6], f[7], f[8], f[9], f[10] };
                }
            }
            return new[] { "查询结果为空。" };
        }

        static async Task Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                XElement call = XElement.Load(context.Request.InputStream).Descendants(Ws + "getWeather").First();
                string[] answer = GetWeather((string)call.Element(Ws + "theCityCode"), DateTime.Now);
                var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                    new XElement(Soap + "Body", new XElement(Ws + "getWeatherResponse", new XAttribute("xmlns", Ws),
                        new XElement(Ws + "getWeatherResult", answer.Select(s => new XElement(Ws + "string", s))))));
                byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        }

        static XElement Read(string resource)
        {
            using (Stream stream = typeof(WeatherService).Assembly.GetManifestResourceStream(resource))
                return XElement.Load(stream);
        }
    }
}
