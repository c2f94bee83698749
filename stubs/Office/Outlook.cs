// Stand-in for the host's Outlook interop, declaring only the members the add-in calls.
// Nothing is mailed.

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public enum OlAttachmentType { olByValue = 1 }

    public class Application
    {
        public MailItem CreateItem(OlItemType ItemType) { return new MailItem(); }

        public void Quit() { }
    }

    public class MailItem
    {
        internal MailItem() { }

        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public Attachments Attachments { get; } = new Attachments();
        public void Send() { }
    }

    public class Attachments
    {
        internal Attachments() { }

        /// <summary>
        /// Ignores all four arguments and attaches nothing; Outlook adds the named file to the
        /// mail.
        /// </summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName) { return new Attachment(); }
    }

    public class Attachment
    {
        internal Attachment() { }
    }
}
