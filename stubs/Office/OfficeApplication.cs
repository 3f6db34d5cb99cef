// 起動中のOfficeアプリケーション(Word、Excel、PowerPoint、Outlook)の代役。
// ProgIDの名前のファイルの各行が開いているドキュメントで、行ったことを1行ずつ表示する。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace xaCloseOffice
{
    class OfficeApplication : Word.Application, Excel.Application, Excel.Workbooks, PowerPoint.Application, Outlook.Application
    {
        private readonly string progID;
        private readonly List<Document> documents = new List<Document>();

        public OfficeApplication(string progID)
        {
            this.progID = progID;
            foreach (string name in File.ReadAllLines(progID))
                documents.Add(new Document(this, name));
        }

        public Excel.Workbooks Workbooks
        {
            get { return this; }
        }

        public int Count
        {
            get { return documents.Count; }
        }

        // 列挙中にブックが閉じられてもよいように、コピーを列挙する
        public IEnumerator GetEnumerator()
        {
            return documents.ToArray().GetEnumerator();
        }

        // 開いているブックをすべて保存せずに閉じる
        public void Close()
        {
            CloseAll(false);
        }

        // 開いているドキュメントをすべてSaveChangesに従って閉じてから終了する
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // OriginalFormat and RouteDocument are ignored here, unlike in Word.
            CloseAll(SaveChanges);
            Quit();
        }

        // 残っているドキュメントを保存せずに閉じ、ProgIDのファイルを消して終了する
        public void Quit()
        {
            CloseAll(false);
            File.Delete(progID);
            Console.WriteLine(progID + ": quit");
        }

        private void CloseAll(object saveChanges)
        {
            foreach (Document document in documents.ToArray())
                document.Close(saveChanges, null, null);
        }

        // 開いているドキュメント(Excelのブック)
        class Document : Excel._Workbook
        {
            private readonly OfficeApplication application;
            private readonly string name;

            public Document(OfficeApplication application, string name)
            {
                this.application = application;
                this.name = name;
            }

            public void Close(object SaveChanges, object Filename, object RouteWorkbook)
            {
                // Only prints the outcome and forgets the document: only a boxed true counts as
                // saving, Filename and RouteWorkbook are ignored, and nothing is written, unlike
                // Excel.
                Console.WriteLine(application.progID + (true.Equals(SaveChanges) ? ": saved " : ": closed without saving ") + name);
                application.documents.Remove(this);
            }
        }
    }
}
