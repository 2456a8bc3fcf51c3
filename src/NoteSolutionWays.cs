/*
 * Keeps every note in one XML file, NotePadFile.xml, in the app's isolated storage, under a
 * MineMineNote root with one Note element of eight child elements per note. AddNote, DelDiary and
 * SaveNoteByEdit each read the whole list through GetNoteLists, delete the file and write a new
 * document from the changed list. getNoteByID and GetNoteLists parse Note elements back into Note
 * objects. Because GetNoteLists sorts by Updatetime, each rewrite also puts the file in ascending
 * update-time order. AddNote creates the file when it is missing, while DelDiary and
 * SaveNoteByEdit then do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Linq;

namespace NotepadMainPage
{
    /// <summary>
    /// Holds no state. Each method opens the user's isolated store itself and disposes it before
    /// returning, so methods can be called in any order.
    /// </summary>
    public class NoteSolutionWays
    {
        /// <summary>
        /// 删除文件中所有的记事本
        /// </summary>
        public void ClearAll()
        {
            using (IsolatedStorageFile IosStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // The existence check makes clearing an empty store do nothing. Afterward
                // GetNoteLists returns an empty list and the next AddNote creates a fresh file.
                if (IosStoreFile.FileExists("NotePadFile.xml"))
                {
                    IosStoreFile.DeleteFile("NotePadFile.xml");
                }
            }
        }
        /// <summary>
        /// 删除指定ID的记事本
        /// </summary>
        /// <param name="NoteID">要删除的笔记本ID</param>
        public void DelDiary(Guid NoteID)
        {
            using (IsolatedStorageFile IosStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (IosStoreFile.FileExists("NotePadFile.xml"))
                {
                    // GetNoteLists opens and closes its own stream before returning, so the file
                    // is no longer open when it is deleted below.
                    List<Note> NoteList = GetNoteLists();//读取原有笔记
                    List<Note> RewriteNoteList = new List<Note>();
                    for (int i = 0; i < NoteList.Count; i++)
                    {
                        // Every note whose ID differs is kept, so all duplicates of NoteID are
                        // removed. If nothing matches, the same notes are written back, only
                        // reordered by time.
                        if (!(NoteList[i].ID).Equals(NoteID))
                        {
                            RewriteNoteList.Add(NoteList[i]);
                        }
                    }
                    // Deleting first matters because OpenOrCreate with write access does not
                    // truncate an existing file. A shorter document written over a longer one
                    // would leave old trailing bytes and break the XML.
                    IosStoreFile.DeleteFile("NotePadFile.xml");

                    using (IsolatedStorageFileStream storageStream = IosStoreFile.OpenFile("NotePadFile.xml", FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        //Linq to xml
                        XDocument Notexml = new XDocument(
                           new XDeclaration("1.0", "utf-8", "yes"),
                           new XElement("MineMineNote"));
                        // With an empty list the file still gets an empty MineMineNote root, which
                        // GetNoteLists reads back as an empty list.
                        foreach (Note note in RewriteNoteList)
                        {
                            // These element names must match the ones getNoteByID and GetNoteLists
                            // read. A null string property gives an empty element, which reads
                            // back as an empty string, not null.
                            Notexml.Element("MineMineNote").Add
                                    (
                                       new XElement("Note"
                                            , new XElement("ID", note.ID)
                                            , new XElement("NoteCity", note.Notecity)
                                            , new XElement("NoteContent", note.NoteContent)
                                            , new XElement("Updatetime", note.Updatetime)
                                            , new XElement("Noteweather", note.Noteweather)
                                            , new XElement("WeatherImg", note.WeatherImg)
                                            , new XElement("Simpleweather", note.Simpleweather)
                                            , new XElement("NoteTheam", note.NoteTheam)
                                        )
                                   );
                        }
                        Notexml.Save(storageStream);
                    }
                }
            }
        }
        /// <summary>
        /// 添加记事本
        /// </summary>
        /// <param name="note">要添加的记事本</param>
        public void AddNote(Note note)
        {
            using (IsolatedStorageFile IosStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (IosStoreFile.FileExists("NotePadFile.xml"))
                {
                    // The new note goes at the end of the list. Its place among the others is
                    // settled by the Updatetime sort on the next read.
                    List<Note> NoteList = GetNoteLists();//读取原有笔记
                    NoteList.Add(note);
                    // Deleted for the same reason as in DelDiary: OpenOrCreate would not clear old
                    // bytes beyond the new document's length.
                    IosStoreFile.DeleteFile("NotePadFile.xml");

                    using (IsolatedStorageFileStream storageStream = IosStoreFile.OpenFile("NotePadFile.xml", FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        //Linq to xml
                        XDocument Notexml = new XDocument(
                           new XDeclaration("1.0", "utf-8", "yes"),
                           new XElement("MineMineNote"));
                        foreach (Note tpnote in NoteList)
                        {
                            Notexml.Element("MineMineNote").Add
                                    (
                                       new XElement("Note"
                                            , new XElement("ID", tpnote.ID)
                                            , new XElement("NoteCity", tpnote.Notecity)
                                            , new XElement("NoteContent", tpnote.NoteContent)
                                            , new XElement("Updatetime", tpnote.Updatetime)
                                            , new XElement("Noteweather", tpnote.Noteweather)
                                            , new XElement("WeatherImg", tpnote.WeatherImg)
                                            , new XElement("Simpleweather", tpnote.Simpleweather)
                                            , new XElement("NoteTheam", tpnote.NoteTheam)
                                        )
                                   );
                        }
                        Notexml.Save(storageStream);
                        // Without this return, the block below would also run and write a one-note
                        // document over the list just saved.
                        return;
                    }
                }
                // Reached only when no file exists yet, so the new document holds just this note.
                using (IsolatedStorageFileStream storageStream = IosStoreFile.OpenFile("NotePadFile.xml", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    //Linq to xml
                    XElement Root = new XElement("MineMineNote"
                                                        , new XElement("Note"
                                                            , new XElement("ID", note.ID)
                                                            , new XElement("NoteCity", note.Notecity)
                                                            , new XElement("NoteContent", note.NoteContent)
                                                            , new XElement("Updatetime", note.Updatetime)
                                                            , new XElement("Noteweather", note.Noteweather)
                                                            , new XElement("WeatherImg", note.WeatherImg)
                                                            , new XElement("Simpleweather", note.Simpleweather)
                                                            , new XElement("NoteTheam", note.NoteTheam)));
                    XDocument Notexml = new XDocument(
                       new XDeclaration("1.0", "utf-8", "yes"), Root);

                    Notexml.Save(storageStream);
                }
            }
        }

        /// <summary>
        /// 保存编辑过之后的笔记
        /// </summary>
        /// <param name="note">笔记</param>
        public void SaveNoteByEdit(Note note)
        {
            using (IsolatedStorageFile IosStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (IosStoreFile.FileExists("NotePadFile.xml"))
                {
                    // When the file does not exist, the edit is not written anywhere and the
                    // method simply returns.
                    List<Note> NoteList = GetNoteLists();//读取原有笔记
                    IosStoreFile.DeleteFile("NotePadFile.xml");

                    using (IsolatedStorageFileStream storageStream = IosStoreFile.OpenFile("NotePadFile.xml", FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        //Linq to xml
                        XDocument Notexml = new XDocument(
                           new XDeclaration("1.0", "utf-8", "yes"),
                           new XElement("MineMineNote"));
                        foreach (Note tpnote in NoteList)
                        {
                            // A matching ID puts the edited note in the old note's place in the
                            // file. Every note with that ID is replaced.
                            if (tpnote.ID == note.ID)
                            {
                                Notexml.Element("MineMineNote").Add
                                                (
                                                    new XElement("Note"
                                                            , new XElement("ID", note.ID)
                                                            , new XElement("NoteCity", note.Notecity)
                                                            , new XElement("NoteContent", note.NoteContent)
                                                            , new XElement("Updatetime", note.Updatetime)
                                                            , new XElement("Noteweather", note.Noteweather)
                                                            , new XElement("WeatherImg", note.WeatherImg)
                                                            , new XElement("Simpleweather", note.Simpleweather)
                                                            , new XElement("NoteTheam", note.NoteTheam)
                                                        )
                                                );
                            }
                            else
                            {
                                // Notes with other IDs are written back unchanged. If no ID
                                // matches the edited note, the note is not added and the file
                                // keeps the same notes.
                                Notexml.Element("MineMineNote").Add
                                                (
                                                    new XElement("Note"
                                                            , new XElement("ID", tpnote.ID)
                                                            , new XElement("NoteCity", tpnote.Notecity)
                                                            , new XElement("NoteContent", tpnote.NoteContent)
                                                            , new XElement("Updatetime", tpnote.Updatetime)
                                                            , new XElement("Noteweather", tpnote.Noteweather)
                                                            , new XElement("WeatherImg", tpnote.WeatherImg)
                                                            , new XElement("Simpleweather", tpnote.Simpleweather)
                                                            , new XElement("NoteTheam", tpnote.NoteTheam)
                                                        )
                                                );
                            }

                        }
                        Notexml.Save(storageStream);
                    }
                }
            }
        }

        /// <summary>
        /// 通过ID获取笔记
        /// </summary>
        /// <param name="ID">笔记ID</param>
        /// <returns>笔记实体</returns>
        public Note getNoteByID(Guid ID)
        {
            // Starts from a note with default field values. That is what the caller gets back when
            // the file is missing or no ID matches.
            Note note = new Note();

            using (IsolatedStorageFile IosStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (IosStoreFile.FileExists("NotePadFile.xml"))
                {
                    using (IsolatedStorageFileStream storageStream = IosStoreFile.OpenFile("NotePadFile.xml", FileMode.Open, FileAccess.Read))
                    {
                        //Linq to xml
                        XElement root = XElement.Load(storageStream);
                        // Compares the stored text with ID.ToString(). This matches because the
                        // Guid was written through XElement in the same hyphenated lower-case
                        // form.
                        var Notes = from nodes in root.Descendants("Note")
                                    where nodes.Element("ID").Value == ID.ToString()
                                    select nodes;

                        // If several elements share the ID, each pass overwrites the fields, so
                        // the last one in document order wins.
                        foreach (XElement onenote in Notes)
                        {
                            note.ID = Guid.Parse(onenote.Element("ID").Value);
                            note.Notecity = onenote.Element("NoteCity").Value;
                            note.NoteContent = onenote.Element("NoteContent").Value;
                            // DateTime.Parse reads the round-trip ISO form that XElement writes
                            // for a DateTime. A malformed value throws FormatException, and a
                            // missing child element throws NullReferenceException at .Value.
                            note.Updatetime = DateTime.Parse(onenote.Element("Updatetime").Value);
                            note.Noteweather = onenote.Element("Noteweather").Value;
                            note.WeatherImg = onenote.Element("WeatherImg").Value;
                            note.Simpleweather = onenote.Element("Simpleweather").Value;
                            note.NoteTheam = onenote.Element("NoteTheam").Value;
                        }
                    }
                }
            }
            return note;
        }
        /// <summary>
        /// 从xml文件中取出存储的Note
        /// </summary>
        /// <returns>返回添加好的Note表</returns>
        public List<Note> GetNoteLists()
        {
            // Empty when the file does not exist, so callers get an empty list rather than null.
            List<Note> NoteList = new List<Note>();//记事本列表实体

            using (IsolatedStorageFile IosStoreFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (IosStoreFile.FileExists("NotePadFile.xml"))
                {
                    using (IsolatedStorageFileStream storageStream = IosStoreFile.OpenFile("NotePadFile.xml", FileMode.Open, FileAccess.Read))
                    {
                        //Linq to xml
                        XElement root = XElement.Load(storageStream);
                        // Ascending order puts the oldest note first. For example, notes updated
                        // at 10:00 and 09:00 come back as 09:00, then 10:00.
                        var Notes = from nodes in root.Descendants("Note")
                                    orderby DateTime.Parse(nodes.Element("Updatetime").Value)
                                    select nodes;

                        foreach (XElement onenote in Notes)
                        {
                            // Each field is read by element name, so every Note element must have
                            // all eight children or .Value throws.
                            Guid ID = Guid.Parse(onenote.Element("ID").Value);
                            string Notecity = onenote.Element("NoteCity").Value;
                            string NoteContent = onenote.Element("NoteContent").Value;
                            DateTime Updatetime = DateTime.Parse(onenote.Element("Updatetime").Value);
                            string Noteweather = onenote.Element("Noteweather").Value;
                            string WeatherImg = onenote.Element("WeatherImg").Value;
                            string Simpleweather = onenote.Element("Simpleweather").Value;
                            string NoteTheam = onenote.Element("NoteTheam").Value;


                            // Element NoteCity maps to property Notecity. Every other element name
                            // equals its property name.
                            Note note = new Note { ID = ID, Updatetime = Updatetime, Notecity = Notecity, NoteContent = NoteContent, Noteweather = Noteweather, WeatherImg = WeatherImg, Simpleweather = Simpleweather, NoteTheam = NoteTheam };
                            NoteList.Add(note);
                        }
                    }
                }
            }

            return NoteList;
        }
    }
    /// <summary>
    /// Plain data holder. Each property is stored as one child element of a Note element by
    /// NoteSolutionWays and parsed back from it, so a new property needs changes to every writer
    /// and reader there.
    /// </summary>
    public class Note
    {
        /// <summary>
        /// 笔记ID
        /// </summary>
        public Guid ID { get; set; }
        /// <summary>
        /// 笔记主题，用做上面时间的背景图片
        /// </summary>
        public string NoteTheam { get; set; }
        /// <summary>
        /// 笔记更新时间
        /// </summary>
        public DateTime Updatetime { get; set; }
        /// <summary>
        /// 所在城市归属
        /// </summary>
        public string Notecity { get; set; }
        /// <summary>
        /// 笔记内容
        /// </summary>
        public string NoteContent { get; set; }
        /// <summary>
        /// 备忘录对应所在的当地天气
        /// </summary>
        public string Noteweather { get; set; }
        /// <summary>
        /// 简化的天气文字
        /// </summary>
        public string Simpleweather { get; set; }
        /// <summary>
        /// 天气图片
        /// </summary>
        public string WeatherImg { get; set; }
    }
}
