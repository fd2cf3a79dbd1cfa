// Stand-in for UnityEngine's WWW, for the one kind of address the scripts ask for:
// jar:file://<package>!/<entry>, an entry of the app package, a zip archive.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
    public class WWW {
        public byte[] bytes;
        public string error;

        public WWW(string url) {
            const string scheme = "jar:file://";
            int bang = url.IndexOf("!/");
            // The read completes inside the constructor, where Unity's WWW loads in the background
            // until its isDone turns true.
            try {
                using (ZipArchive zip = ZipFile.OpenRead(url.Substring(scheme.Length, bang - scheme.Length))) {
                    ZipArchiveEntry entry = zip.GetEntry(url.Substring(bang + 2));
                    if (entry == null) {
                        error = "no entry " + url.Substring(bang + 2);
                        return;
                    }
                    using (Stream s = entry.Open()) using (MemoryStream m = new MemoryStream()) {
                        s.CopyTo(m);
                        bytes = m.ToArray();
                    }
                }
            }
            catch (Exception e) {
                error = e.Message;
            }
        }

        public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D(); } }
    }
}
