// The phone's part, in place of a Windows Phone device: starts NotepadMainPage at /MainPage.xaml,
// prints each screen as text and takes "tap N", "type N text", "back" and "quit" from the keyboard.
using System;
using System.Windows.Controls;
using Microsoft.Phone;

class Program
{
    static void Main()
    {
        var phone = new PhoneDriver(() => new NotepadMainPage.App(), "/MainPage.xaml");
        while (true)
        {
            Console.Write("==========\n" + phone.Screen() + "> ");
            string[] command = (Console.ReadLine() ?? "quit").Trim().Split(' ', 3);
            int.TryParse(command.Length > 1 ? command[1] : "", out int number);
            bool known = number >= 1 && number <= phone.Elements.Count;
            if (command[0] == "tap" && known && !(phone.Elements[number - 1] is TextBox)) phone.Tap(number);
            else if (command[0] == "type" && known) phone.Type(number, command.Length > 2 ? command[2] : "");
            else if (command[0] == "back" && !phone.Back()) return;
            else if (command[0] == "quit") return;
            else if (command[0] != "back") Console.WriteLine("命令: tap N, type N 文字, back, quit");
        }
    }
}
