using System;
using System.IO;
using System.Linq;
using System.Xml;
using NotepadMainPage.WeatherWS;
using Xunit;

namespace NotepadMainPage.Tests
{
    public class NotepadTests
    {
        [Fact]
        public void StartListsStoredNotes()
        {
            // The titles are expected at numbers 1, 3 and 5. The seven-character title shows as
            // its first five characters plus "...", the five-character one shows whole, and the
            // empty one shows as 未定义. The third argument appears as an image path under weather/.
            Note newest = Phone.Note("", "a", "1.jpg");
            newest.Updatetime = newest.Updatetime.AddDays(1);
            var phone = new Phone(newest, Phone.Note("一二三四五六七", "b", ""), Phone.Note("五个字标题", "c"));

            string screen = phone.Screen;
            Assert.Contains("[1] 一二三四五...\n", screen);
            Assert.Contains("[3] 五个字标题\n", screen);
            Assert.Contains("[5] 未定义\n", screen);
            Assert.Contains("[图片 weather/1.jpg]", screen);
        }

        [Fact]
        public void AddFetchesJinanWeatherAndSavesTheNote()
        {
            var phone = new Phone();
            phone.Tap("添加");
            string screen = phone.Screen;
            Assert.Contains("\n济南\n" + DateTime.Now.ToString("M月d日") + " 晴\n-4℃/6℃\n", screen);
            Assert.Contains("今日天气实况", screen);

            // Index 0 is the title box and index 1 the content box. The seven-character title is
            // expected back in the list cut to five characters plus "...".
            phone.Type(0, "去大明湖的一天");
            phone.Type(1, "看了荷花。");
            phone.Tap("保存");

            Assert.Contains("[1] 去大明湖的...\n", phone.Screen);
            Assert.Contains("[图片 weather/0.jpg]\n 晴\n", phone.Screen);
            Note saved = new NoteSolutionWays().GetNoteLists().Single();
            Assert.Equal("看了荷花。", saved.NoteContent);
            Assert.Equal("济南", saved.Notecity);
        }

        [Fact]
        public void FailedWeatherCallShowsTheFailureAndTheNoteStillSaves()
        {
            // Closing the shared listener makes the call fail, so the page is expected to show its
            // failure text and still save. The finally block starts a new listener so that later
            // tests get answers.
            Phone.Weather.Close();
            try
            {
                var phone = new Phone();
                phone.Tap("添加");
                Assert.Contains("接收数据失败", phone.Screen);

                phone.Type(1, "没有天气");
                phone.Tap("保存");
                Assert.Equal("没有天气", new NoteSolutionWays().GetNoteLists().Single().NoteContent);
            }
            finally
            {
                Phone.Weather = global::WeatherWS.WeatherService.Start();
            }
        }

        [Fact]
        public void CancelAsksThenLeavesWithoutSaving()
        {
            var phone = new Phone();
            phone.Tap("添加");
            phone.Type(1, "不要了");

            // The second argument answers the OK/Cancel prompt. With cancel, the edit page stays
            // open with its 保存 button; with ok, the app returns to the list without saving.
            phone.Tap("取消", "cancel");
            Assert.Contains("保存", phone.Screen);
            phone.Tap("取消", "ok");
            Assert.Contains("添加", phone.Screen);
            Assert.Empty(new NoteSolutionWays().GetNoteLists());
        }

        [Fact]
        public void TitleOpensTheNoteAndGoBackReturns()
        {
            var phone = new Phone(Phone.Note("趵突泉", "泉水很清。"));
            phone.Tap("趵突泉");

            // ToShortDateString follows the current culture, so the expected date is formatted the
            // same way the page formats it.
            Assert.Contains(new DateTime(2026, 3, 8).ToShortDateString() + "\n", phone.Screen);
            Assert.Contains("泉水很清。", phone.Screen);
            Assert.Contains("3月8日 多云", phone.Screen);
            phone.Tap("返回");
            Assert.Contains("[1] 趵突泉", phone.Screen);
        }

        [Fact]
        public void EditSavesUnderTheSameIdAndPlace()
        {
            Note first = Phone.Note("第一篇", "旧的内容"), second = Phone.Note("第二篇", "别动");
            var phone = new Phone(first, second);
            phone.Tap("第一篇");
            phone.Tap("编辑");

            string screen = phone.Screen;
            // Editing is expected to show 无选项！ and the stored text, and not to fetch the weather
            // again, so the note keeps its earlier conditions.
            Assert.Contains("无选项！", screen);
            Assert.Contains("[文本框] 旧的内容", screen);
            Assert.DoesNotContain("济南", screen);
            phone.Type(1, "新的内容");
            phone.Tap("保存");

            Assert.Contains("新的内容", phone.Screen);
            Assert.Contains("3月8日 多云", phone.Screen);
            // The edited note keeps its ID, and the stored order is expected to be the second note
            // and then the edited one.
            Assert.Equal(new[] { second.ID, first.ID }, new NoteSolutionWays().GetNoteLists().Select(n => n.ID));
            phone.Tap("新的内容");
            Assert.Contains("[文本框] 新的内容", phone.Screen);
        }

        [Fact]
        public void DeleteInTheListAsksFirst()
        {
            Note first = Phone.Note("第一篇", "a"), second = Phone.Note("第二篇", "b");
            var phone = new Phone(first, second);

            phone.Tap("删除", "cancel");
            Assert.Equal(2, new NoteSolutionWays().GetNoteLists().Count);
            phone.Tap("删除", "ok");
            Assert.DoesNotContain("第一篇", phone.Screen);
            Assert.Equal(second.ID, new NoteSolutionWays().GetNoteLists().Single().ID);
        }

        [Fact]
        public void DeleteOnTheNotePageAsksFirstThenGoesBack()
        {
            var phone = new Phone(Phone.Note("第一篇", "a"));
            phone.Tap("第一篇");

            phone.Tap("删除", "cancel");
            Assert.Contains("编辑", phone.Screen);
            phone.Tap("删除", "ok");
            Assert.Contains("添加", phone.Screen);
            Assert.Empty(new NoteSolutionWays().GetNoteLists());
        }

        [Fact]
        public void ClearAsksFirstThenEmptiesTheList()
        {
            var phone = new Phone(Phone.Note("第一篇", "a"), Phone.Note("第二篇", "b"));

            phone.Tap("清空", "cancel");
            Assert.Contains("第二篇", phone.Screen);
            phone.Tap("清空", "ok");
            Assert.DoesNotContain("删除", phone.Screen);
        }

        [Fact]
        public void InstructionsShowAndBackReturns()
        {
            var phone = new Phone();
            phone.Tap("说明");

            Assert.Contains("Tap 添加 to write a note", phone.Screen);
            phone.Tap("Back");
            Assert.Contains("[1] 添加", phone.Screen);
        }

        [Fact]
        public void ArrayOfXElementReadsEachElementAndSkipsText()
        {
            XmlReader reader = XmlReader.Create(new StringReader("<r>晴<a>1</a> 天 <b><c/></b></r>"));
            reader.Read();
            // The first Read stops on <r> and the second on the text 晴, so ReadXml starts on a
            // text node. It is expected to skip that node and the text " 天 ", collect a and b, and
            // keep c inside b.
            reader.Read();
            var array = new ArrayOfXElement();
            array.ReadXml(reader);

            Assert.Equal(new[] { "a", "b" }, array.Nodes.Select(n => n.Name.LocalName));
            Assert.Equal("1", array.Nodes[0].Value);
            Assert.Equal("c", array.Nodes[1].Elements().Single().Name.LocalName);
        }

        [Fact]
        public void StorageRules()
        {
            var solution = new NoteSolutionWays();
            solution.ClearAll();
            Note note = Phone.Note("同一个", "a");

            // SaveNoteByEdit on an ID that isn't stored adds nothing, and getNoteByID with an
            // unknown ID is expected to give a note whose ID is Guid.Empty rather than null.
            solution.SaveNoteByEdit(note);
            Assert.Empty(solution.GetNoteLists());
            Assert.Equal(Guid.Empty, solution.getNoteByID(note.ID).ID);
            // Adding the same note twice stores two entries, and a single DelDiary call with that
            // ID is expected to remove both.
            solution.AddNote(note);
            solution.AddNote(note);
            Assert.Equal(2, solution.GetNoteLists().Count);
            solution.DelDiary(note.ID);
            Assert.Empty(solution.GetNoteLists());
        }
    }
}
