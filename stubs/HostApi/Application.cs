// Stand-in for the CAD host's .NET API: the application, its documents and modal dialogs, and
// right-click menu extensions. The host program stand-in (stubs/HostProgram) drives it through
// HostStandIn.Host. Not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.Windows;

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition) => formToShow.ShowDialog();

        /// <summary>The stand-in has no system variables that change its behaviour (plotting is always in the foreground).</summary>
        public static void SetSystemVariable(string name, object value) { }

        public static void AddObjectContextMenuExtension(RXClass runtimeClass, ContextMenuExtension extension)
        {
            HostStandIn.Host.ContextMenus.Add(new KeyValuePair<RXClass, ContextMenuExtension>(runtimeClass, extension));
        }

        public static void RemoveObjectContextMenuExtension(RXClass runtimeClass, ContextMenuExtension extension)
        {
            HostStandIn.Host.ContextMenus.RemoveAll(p => p.Key.Equals(runtimeClass) && p.Value == extension);
        }
    }

    public class DocumentCollection : IEnumerable<Document>
    {
        private readonly List<Document> documents = new List<Document>();
        private Document active;
        private int untitled;

        public Document MdiActiveDocument
        {
            get => active;
            set { active = value; }
        }

        /// <summary>Opens a drawing file (the stand-in's format) and makes it the active document.</summary>
        public Document Open(string fileName, bool forReadOnly)
        {
            string fullName = Path.GetFullPath(fileName);
            Document doc = documents.FirstOrDefault(d => string.Equals(d.Name, fullName, StringComparison.OrdinalIgnoreCase));
            if (doc == null)
            {
                var db = new Database(false, false);
                db.ReadDwgFile(fullName, FileShare.ReadWrite, true, null);
                doc = new Document(db, fullName, forReadOnly);
                documents.Add(doc);
            }
            MdiActiveDocument = doc;
            return doc;
        }


        /// <summary>A new drawing (the template is not read), made the active document.</summary>
        public Document Add(string templateFileName)
        {
            var doc = new Document(new Database(true, false), "Drawing" + (++untitled) + ".dwg", false);
            documents.Add(doc);
            MdiActiveDocument = doc;
            return doc;
        }

        internal void Close(Document doc)
        {
            documents.Remove(doc);
            if (active == doc) MdiActiveDocument = documents.LastOrDefault();
        }

        public IEnumerator<Document> GetEnumerator() => documents.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public class Document
    {
        internal Document(Database db, string name, bool readOnly)
        {
            Database = db;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        /// <summary>The full path of the drawing file (a bare name for a drawing never saved).</summary>
        public string Name { get; internal set; }
        public Editor Editor { get; }
        /// <summary>Whether the drawing has a file: opened from one or saved to one.</summary>
        public bool IsNamedDrawing => Database.Filename.Length > 0;
        public TransactionManager TransactionManager => Database.TransactionManager;
        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>Queues text for the command line: each space or newline ends one input.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            foreach (string token in command.Replace("\r", "").Split(' ', '\n').Select(t => t.Trim()).Where(t => t.Length > 0))
                HostStandIn.Host.Queued.Enqueue(token);
        }

        public void CloseAndDiscard() { Application.DocumentManager.Close(this); }

        public void CloseAndSave(string fileName)
        {
            Database.SaveAs(fileName, DwgVersion.Current);
            Application.DocumentManager.Close(this);
        }
    }
}

namespace HostStandIn
{
    /// <summary>
    /// The seam between the host API stand-in and the host program stand-in: where prompts read
    /// their answers, where editor messages go, the pick-first set, the queued command line and the
    /// registered right-click menus. Not part of the host's API.
    /// </summary>
    public static class Host
    {
        /// <summary>Returns the next input line for a prompt, or null when there is none (the prompt is cancelled).</summary>
        public static Func<string> ReadLine = () => null;
        public static Action<string> Write = text => Console.Write(text);
        public static List<ObjectId> PickFirst = new List<ObjectId>();
        public static Queue<string> Queued = new Queue<string>();
        public static List<KeyValuePair<RXClass, ContextMenuExtension>> ContextMenus = new List<KeyValuePair<RXClass, ContextMenuExtension>>();

        /// <summary>The host's SAVEAS: saves the drawing under a new name, which becomes the document's name.</summary>
        public static void SaveAs(ZwSoft.ZwCAD.ApplicationServices.Document doc, string fileName)
        {
            doc.Database.SaveAs(fileName, DwgVersion.Current);
            doc.Name = doc.Database.Filename;
        }

        /// <summary>Clicks the registered right-click menu item with this text; false when there is none.</summary>
        public static bool ClickMenuItem(string text)
        {
            ZwSoft.ZwCAD.Windows.MenuItem item = ContextMenus.SelectMany(p => p.Value.MenuItems).FirstOrDefault(i => i.Text == text);
            if (item == null) return false;
            item.PerformClick();
            return true;
        }
    }
}

namespace ZwSoft.ZwCAD.Windows
{
    public class MenuItem
    {
        public MenuItem(string value) { Text = value; }
        public string Text { get; set; }
        public MenuItemCollection MenuItems { get; } = new MenuItemCollection();
        public event EventHandler Click;
        internal void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class MenuItemCollection : List<MenuItem> { }

    public class ContextMenuExtension
    {
        public MenuItemCollection MenuItems { get; } = new MenuItemCollection();
    }
}
