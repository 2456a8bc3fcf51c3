/*
 * Lets the user write a new note or edit a stored one, with weather fetched from a SOAP service.
 * On load the page first records the network type, then either loads the note named in the query
 * string (edit) or starts an asynchronous weather request for a fixed city (new). The completed
 * handler fills the weather labels and the weatherImg and simpleWeather fields, which Save_Click
 * later copies into a Note handed to NoteSolutionWays. The way, id and storedWeather fields set
 * during loading decide which save branch runs and what it writes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

using System.Net.NetworkInformation;
using NotepadMainPage.WeatherWS;

namespace NotepadMainPage
{
    public partial class AddNotePage : PhoneApplicationPage
    {
        /// <summary>
        /// Set by ShowNetworkStatus and used only for the Status label; the decision to request
        /// weather reads status instead.
        /// </summary>
        private bool networkIsAvailable;
        private Microsoft.Phone.Net.NetworkInformation.
NetworkInterfaceType _currentNetworkType;
        /// <summary>
        /// Holds the same text as statusMess. correctStatus skips the request only when this equals
        /// the None-case text, so a null value (ShowNetworkStatus not yet run) still lets the
        /// request go out.
        /// </summary>
        string status;
        /// <summary>
        /// Replaced by a new instance when an edit is loaded; both save branches write through
        /// whichever instance is current.
        /// </summary>
        NoteSolutionWays solution = new NoteSolutionWays();

        WeatherWSSoapClient MineClient = new WeatherWSSoapClient();

        /// <summary>
        /// Set to "edit" only by getMess; otherwise it stays null, which sends Save_Click to the
        /// new-note branch.
        /// </summary>
        string way;
        string id;

        /// <summary>
        /// weatherImg stays null until a weather reply is parsed or an edited note's image is
        /// loaded, so a new note saved before the reply arrives stores null here and in
        /// simpleWeather.
        /// </summary>
        string weatherImg;
        string weatherMess;
        string simpleWeather;
        string storedWeather;

       
        // 构造函数
        public AddNotePage()
        {
            InitializeComponent();
            // Subscribing in the constructor means replies to requests made by this page's client
            // reach MineClient_getWeatherCompleted.
            MineClient.getWeatherCompleted += new EventHandler<getWeatherCompletedEventArgs>(MineClient_getWeatherCompleted);
        }

        private void ShowNetworkStatus()
        {
            networkIsAvailable = NetworkInterface.GetIsNetworkAvailable();
            _currentNetworkType = Microsoft.Phone.Net.
        NetworkInformation.NetworkInterface.
        NetworkInterfaceType;
            if (networkIsAvailable == true)
            {
                Status.Text = "联网状态"; 
            }
            else
            {
                Status.Text = "断网状态";

            }

            // Availability and interface type come from two different APIs and can disagree; only
            // the type sets status.
            switch (_currentNetworkType)
            {
                case Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType.None:
                    //网络不可用
                    statusMess.Text = "网络不可用";
                    status = "网络不可用";
                    break;
                case Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType.Ethernet:
                    // Ethernet网络  
                    statusMess.Text = "Ethernet网络";
                    status = "Ethernet网络";
                    break;
                case Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType.Wireless80211:
                    // Wireless网络
                    statusMess.Text = "Wireless网络";
                    status = "Wireless网络";
                    break;

                case Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType.MobileBroadbandCdma:
                    // Cdma网络  
                    statusMess.Text = "Cdma网络";
                    status = "Cdma网络";
                    break;
                case Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType.MobileBroadbandGsm:
                    //Csm网络  
                    statusMess.Text = "Csm网络";
                    status = "Csm网络";
                    break;
                default://其他的网络   
                    statusMess.Text = "其他的网络";
                    status = "其他的网络";
                    break;
            }

        }

        /// <summary>
        /// The result is read by fixed positions: 1 is the city, 4 to 8 are weather texts, and 10
        /// is an image file name. A short array or a missing space throws, and the catch then
        /// clears the weather texts. A failed call counts as an empty array.
        /// </summary>
        private void MineClient_getWeatherCompleted(object sender, 
            getWeatherCompletedEventArgs e)
        {
            string[] list = e.Error == null ? e.Result : new string[0];
            // A non-empty reply shorter than eleven items still enters the try, and labels
            // assigned before the failing index keep their new values.
            if (list.Length > 0)
            {
                try
                {
                    
                    CityText.Text = list[1] ;//省市名
                    AllWeatherMess.Text = list[4];
                    qualityMess.Text = list[5];
                    WeatherMess.Text = list[6];
                    weatherMess = list[6];
                    
                    NoteWeather.Text =  list[7];
                    qiwen .Text = list[8];
                    
                    // Keeps everything from the first space on, space included: for "abc def",
                    // IndexOf gives 3 and Substring(3, 4) yields " def". With no space IndexOf is
                    // -1 and Substring throws.
                    simpleWeather = list[7].Substring(list[7].IndexOf(' '), list[7].Length - list[7].IndexOf(' '));
                    // Drops the last three characters and appends "jpg", so "a.gif" (length 5)
                    // becomes "a." plus "jpg", giving "a.jpg"; the dot is kept.
                    string pic = list[10].Substring(0, list[10].Length - 3);
                    weatherImg = pic + "jpg";
                    // In new-note mode the time shown is when the weather arrived, not when the
                    // note is saved.
                    UpdateTime.Text = DateTime.Now.ToShortTimeString();
                }
                catch
                {
                     NoteWeather.Text = "";
                     WeatherMess.Text = "";
                }
            }
            else
            {
                WeatherMess.Text = "接收数据失败";
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            if (way == "edit")
            {
    
                string Content = NoteContent.Text;
    
                // Edit mode makes no weather request, so the save writes back the weather text
                // read at load time.
                string noteWeather = storedWeather;
                Note note;
                // Simpleweather takes the label text; the "---" branch runs only if that text is
                // null.
                if (NoteWeather.Text != null)
                {
                     note = new Note
                    {
                        ID = Guid.Parse(id),
                        Updatetime = System.DateTime.Now,
                        Notecity = "济南",
                        NoteContent = Content,
                        Noteweather = noteWeather,
                        WeatherImg = weatherImg,
                        Simpleweather = NoteWeather.Text,
                        NoteTheam = TheamTextBox.Text
                    };
                   
                }
                else
                {
                     note = new Note
                    {
                        ID = Guid.Parse(id),
                        Updatetime = System.DateTime.Now,
                        Notecity = "济南",
                        NoteContent = Content,
                        Noteweather = noteWeather,
                        WeatherImg = weatherImg,
                        Simpleweather = "---",
                        NoteTheam = TheamTextBox.Text
                    };
                 
                }
                solution.SaveNoteByEdit(note);
                NavigationService.GoBack();
            }
            else
            {
                string Content = NoteContent.Text;

                string city = "济南";

                // In this branch Noteweather gets the full label text (list[7]) and Simpleweather
                // only the part from its first space.
                string noteWeather = NoteWeather.Text;

                Note note = new Note
                {
                    ID = Guid.NewGuid(),
                    Updatetime = System.DateTime.Now,
                    Notecity = city,
                    NoteContent = Content,
                    Noteweather = noteWeather,
                    WeatherImg = weatherImg,
                    Simpleweather = simpleWeather,
                    NoteTheam = TheamTextBox.Text
                };
               solution.AddNote(note);
               NavigationService.GoBack();
              
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // Only OK leaves the page; Cancel keeps the user on it with the text intact.
            if (MessageBox.Show("取消编辑，将丢掉您编辑的内容？", "取消编辑", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }
           
           
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters: ShowNetworkStatus must set status before getMess can reach
            // correctStatus, which reads it.
            ShowNetworkStatus();
            getMess();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
             // Runs on every arrival at the page, including returns, and puts focus on the content
             // box.
             NoteContent.Focus();
         
        }

        public void correctStatus()
        {
            if (status != "网络不可用")
            {
                try
                {
                    // Returns at once; the result arrives later in MineClient_getWeatherCompleted,
                    // so this catch only sees errors thrown while starting the request.
                    MineClient.getWeatherAsync("济南","");  

                }
                catch
                {
                    MessageBox.Show("获取信息错误！......");
                }
            }
        }
        //编辑页面进入时数据获取
        public void getMess()
        {
            // The presence of the Way key alone selects edit mode; its value is never read. ID
            // must then be present and parse as a GUID, or the indexer or Guid.Parse throws.
            if (NavigationContext.QueryString.ContainsKey("Way"))
            {
                way = "edit";
                solution = new NoteSolutionWays();
                id = NavigationContext.QueryString["ID"];
                Note item = solution.getNoteByID(Guid.Parse(id));
                UpdateTime.Text = item.Updatetime.ToString();
                // A note stored with empty weather text leaves the weather label as it was.
                if (item.Noteweather != "")
                {
                     NoteWeather.Text = item.Simpleweather;
                }
                NoteContent.Text = item.NoteContent;
                // Keeps the stored image name and weather so that saving the edit writes them back
                // unchanged.
                weatherImg = item.WeatherImg;
                storedWeather = item.Noteweather;
                TheamTextBox.Text = item.NoteTheam;

                // Edit mode never requests weather, so this label shows a fixed message.
                WeatherMess.Text = "无选项！";
                WeatherMess.TextAlignment = TextAlignment.Center;
            }
            else
            {
                correctStatus();
            }

            
        }
        
    }
}
