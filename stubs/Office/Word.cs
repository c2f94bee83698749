// Stand-in for the host's Word interop, declaring only the members the add-in calls.
// A document is its text; each merge field is kept inline as its field code "{ MERGEFIELD name }".
// Files are plain UTF-8 text whatever format is asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.FileIO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdFieldType { wdFieldMergeField = 59 }

    public enum WdMailMergeMainDocType { wdNotAMergeDocument = -1, wdFormLetters = 0 }

    public enum WdMailMergeDestination { wdSendToNewDocument = 0 }

    public class Application
    {
        public Application() { Documents = new Documents(this); }

        public string Version { get { return "16.0"; } }
        public Documents Documents { get; }
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new Microsoft.Office.Core.COMAddIns();

        /// <summary>The last added or opened document still open; throws InvalidOperationException when none is open.</summary>
        public Document ActiveDocument
        {
            get
            {
                if (Documents.list.Count == 0) throw new InvalidOperationException("No document is open.");
                return Documents.list[Documents.list.Count - 1];
            }
        }

        /// <summary>The caret of the active document.</summary>
        public Selection Selection { get { return ActiveDocument.selection; } }

        /// <summary>Raised when the active document changes; the argument is the new one, null when none is left.</summary>
        public event Action<Document> DocumentChange;

        internal void OnDocumentChange()
        {
            DocumentChange?.Invoke(Documents.list.Count == 0 ? null : ActiveDocument);
        }
    }

    public class Documents : IEnumerable<Document>
    {
        internal readonly List<Document> list = new List<Document>();
        private readonly Application app;

        internal Documents(Application app) { this.app = app; }

        public int Count { get { return list.Count; } }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return Add("");
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return Add(File.ReadAllText((string)FileName, System.Text.Encoding.UTF8));
        }

        internal Document Add(string text)
        {
            Document doc = new Document(app, text);
            list.Add(doc);
            app.OnDocumentChange();
            return doc;
        }

        public IEnumerator<Document> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Document
    {
        internal static readonly Regex FieldCode = new Regex(@"\{ MERGEFIELD ([^{}]+) \}");
        internal readonly Application app;
        internal readonly Selection selection;
        internal string text;

        internal Document(Application app, string text)
        {
            this.app = app;
            this.text = text;
            selection = new Selection(this);
            MailMerge = new MailMerge(this);
        }

        /// <summary>The whole text; setting its Text replaces the text.</summary>
        public Range Content { get { return new Range(this, 0, text.Length); } }
        public Fields Fields { get { return new Fields(this); } }
        public MailMerge MailMerge { get; }

        /// <summary>Raised when MailMerge.Fields.Add changes the text (not when the host sets a Range's Text).</summary>
        public event EventHandler ContentChanged;

        internal void OnContentChanged() { ContentChanged?.Invoke(this, EventArgs.Empty); }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            File.WriteAllText((string)FileName, text, new UTF8Encoding(false));
        }

        /// <summary>Closes without saving, whatever SaveChanges says.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            List<Document> list = app.Documents.list;
            bool wasActive = list.Count > 0 && list[list.Count - 1] == this;
            list.Remove(this);
            if (wasActive) app.OnDocumentChange();
        }
    }

    public class Range
    {
        private readonly Document doc;

        internal Range(Document doc, int start, int end)
        {
            this.doc = doc;
            Start = start;
            End = end;
        }

        public int Start { get; private set; }
        public int End { get; private set; }

        public string Text
        {
            get
            {
                int s = Math.Min(Start, doc.text.Length), e = Math.Min(End, doc.text.Length);
                return doc.text.Substring(s, e - s);
            }
            set
            {
                int s = Math.Min(Start, doc.text.Length), e = Math.Min(End, doc.text.Length);
                doc.text = doc.text.Substring(0, s) + (value ?? "") + doc.text.Substring(e);
                Start = s;
                End = s + (value ?? "").Length;
            }
        }
    }

    public class Selection
    {
        private readonly Document doc;
        private int caret;

        internal Selection(Document doc) { this.doc = doc; }

        /// <summary>The caret offset, kept inside the text.</summary>
        public int Start
        {
            get { return Math.Min(caret, doc.text.Length); }
            set { caret = Math.Max(0, Math.Min(value, doc.text.Length)); }
        }

        /// <summary>An empty range at the caret.</summary>
        public Range Range { get { return new Range(doc, Start, Start); } }
    }

    public class Fields : IEnumerable<Field>
    {
        private readonly Document doc;

        internal Fields(Document doc) { this.doc = doc; }

        public int Count { get { return Document.FieldCode.Matches(doc.text).Count; } }

        public IEnumerator<Field> GetEnumerator()
        {
            foreach (Match m in Document.FieldCode.Matches(doc.text))
                yield return new Field(new Range(doc, m.Index + 1, m.Index + m.Length - 1));
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Field
    {
        internal Field(Range code) { Code = code; }

        /// <summary>The code inside the braces, " MERGEFIELD name ".</summary>
        public Range Code { get; }
        public WdFieldType Type { get { return WdFieldType.wdFieldMergeField; } }
    }

    public class MailMerge
    {
        private readonly Document doc;
        private string[] header;
        private List<string[]> rows;

        internal MailMerge(Document doc)
        {
            this.doc = doc;
            Fields = new MailMergeFields(doc);
        }

        public MailMergeFields Fields { get; }
        public WdMailMergeMainDocType MainDocumentType { get; set; } = WdMailMergeMainDocType.wdNotAMergeDocument;
        public WdMailMergeDestination Destination { get; set; }

        /// <summary>Reads Name as a UTF-8 CSV file: a header row of names, then one row per record.</summary>
        public void OpenDataSource(string Name, ref object Format, ref object ConfirmConversions, ref object ReadOnly,
            ref object LinkToSource, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Connection,
            ref object SQLStatement, ref object SQLStatement1, ref object OpenExclusive, ref object SubType)
        {
            List<string[]> read = new List<string[]>();
            using (TextFieldParser parser = new TextFieldParser(Name, Encoding.UTF8))
            {
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = false;
                while (!parser.EndOfData)
                {
                    string[] cells = parser.ReadFields();
                    if (cells != null) read.Add(cells);
                }
            }
            header = read.Count > 0 ? read[0] : new string[0];
            rows = read.Count > 0 ? read.GetRange(1, read.Count - 1) : read;
        }

        /// <summary>
        /// Adds a new active document holding this document's text once per data row, each field
        /// replaced by the row's value of the column of that name (matched ignoring case; empty
        /// when there is none), the copies joined by "\n". Pause is ignored.
        /// </summary>
        public void Execute(ref object Pause)
        {
            if (rows == null) throw new InvalidOperationException("No data source is attached.");
            List<string> copies = new List<string>();
            foreach (string[] row in rows)
            {
                copies.Add(Document.FieldCode.Replace(doc.text, m =>
                {
                    int i = Array.FindIndex(header, h => string.Equals(h, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                    return i >= 0 && i < row.Length ? row[i] : "";
                }));
            }
            doc.app.Documents.Add(string.Join("\n", copies));
        }
    }

    public class MailMergeFields
    {
        private readonly Document doc;

        internal MailMergeFields(Document doc) { this.doc = doc; }

        /// <summary>Inserts "{ MERGEFIELD Name }" at Range.Start and moves the caret to just after it.</summary>
        public MailMergeField Add(Range Range, string Name)
        {
            string code = "{ MERGEFIELD " + Name + " }";
            int at = Math.Min(Range.Start, doc.text.Length);
            doc.text = doc.text.Insert(at, code);
            doc.selection.Start = at + code.Length;
            doc.OnContentChanged();
            return new MailMergeField();
        }
    }

    public class MailMergeField
    {
        internal MailMergeField() { }
    }
}
