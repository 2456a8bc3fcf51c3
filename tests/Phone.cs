using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NotepadMainPage.Tests
{
    /// <summary>
    /// Starts App on the phone stand-in over a store that holds only the given notes, and drives it
    /// as the phone host does: by the numbers that the screen gives its elements.
    /// </summary>
    public class Phone
    {
        readonly PhoneDriver driver;

        /// <summary>The weather stand-in that every test asks; a test may close it and start it again.</summary>
        public static HttpListener Weather;

        static Phone() => Weather = global::WeatherWS.WeatherService.Start();

        public Phone(params Note[] notes)
        {
            var solution = new NoteSolutionWays();
            solution.ClearAll();
            foreach (Note note in notes) solution.AddNote(note);
            driver = new PhoneDriver(() => new App(), "/MainPage.xaml");
        }

        public string Screen => driver.Screen();

        /// <summary>Taps the nth element shown with this label; answer is the reply to a question it asks.</summary>
        public void Tap(string label, string answer = "", int nth = 0)
        {
            Console.SetIn(new StringReader(answer + "\n"));
            driver.Tap(Number(label, nth));
        }

        public void Type(int nth, string text) => driver.Type(Number("[文本框]", nth), text);

        int Number(string label, int nth) =>
            int.Parse(Regex.Matches(driver.Screen(), @"^\[(\d+)\] " + Regex.Escape(label), RegexOptions.Multiline)[nth].Groups[1].Value);

        public static Note Note(string title, string text, string image = "0.jpg") => new Note
        {
            ID = Guid.NewGuid(), Updatetime = new DateTime(2026, 3, 8, 9, 30, 0), Notecity = "济南", NoteContent = text,
            Noteweather = "3月8日 多云", WeatherImg = image, Simpleweather = " 多云", NoteTheam = title
        };
    }
}
