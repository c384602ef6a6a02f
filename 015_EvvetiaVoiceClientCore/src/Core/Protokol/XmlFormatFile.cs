/*
 * Keeps a hash protocol as an XML tree in memory and mirrors it to one file. The root
 * WorkstationExam element is either loaded from the file or created empty. Save fills it with exam
 * attributes and one Item per hashed file, and Load reads the Items back. AddAttributeValue and
 * ChangeHash edit elements and rewrite the file at once. CreateFile opens an existing protocol and
 * falls back to EmptyFormatFile when it cannot be loaded.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Core.Verification;
using Evvetia.Voice.Datasource.Data;

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Evvetia.Voice.Client.Core.Core.Protokol
{
    public sealed class XmlFormatFile : IFormatFile
    {
        private readonly string _file;

        private readonly XElement _rootDocument;

        public string Exam
        {
            get
            {
                if (this._rootDocument.Attribute("Name") == null)
                {
                    return string.Empty;
                }
                return this._rootDocument.Attribute("Name").Value;
            }
        }

        public XmlFormatFile(string file, bool read)
        {
            this._file = file;
            // With read true, XElement.Load throws if the file is missing or not well-formed XML;
            // CreateFile relies on that to choose its fallback.
            this._rootDocument = (read ? XElement.Load(file) : new XElement("WorkstationExam"));
        }

        private void FolderCreate()
        {
            // An existing file is deleted and the method returns, since its directory already
            // exists; a failed delete is only logged.
            if (File.Exists(this._file))
            {
                try
                {
                    File.Delete(this._file);
                }
                catch (Exception ex)
                {
                    AutofacBuilder.Get<ILogger>().Error(ex, true);
                }
                return;
            }
            string directoryName = Path.GetDirectoryName(this._file);
            if (!Directory.Exists(directoryName))
            {
                try
                {
                    // Only AccessViolationException is caught; any other exception from
                    // CreateDirectory propagates out of Save.
                    Directory.CreateDirectory(directoryName);
                }
                catch (AccessViolationException ex)
                {
                    AutofacBuilder.Get<ILogger>().Error(ex, true);
                }
            }
        }

        public void Save(IEnumerable<MapVerification> maps, string key, ExamInfo exam)
        {
            this.FolderCreate();
            // SetAttributeValue replaces existing attributes, but Item elements are appended to
            // the children already present, so the file holds every Item added to this instance.
            this._rootDocument.SetAttributeValue("Name", key);
            this._rootDocument.SetAttributeValue("RegionCode", exam.AuditoriumInfo.RegionCode.ToString("00"));
            // Codes are zero-padded: RegionCode 7 becomes 07, StationCode 12 becomes 0012, and
            // PositionNumber 1 becomes 001.
            this._rootDocument.SetAttributeValue("ExamDate", exam.ExamDateDate.ToString("dd.MM.yyyy"));
            this._rootDocument.SetAttributeValue("SubjectCode", exam.SubjectCode.SubjectCode.ToString("00"));
            this._rootDocument.SetAttributeValue("StationCode", exam.AuditoriumInfo.StationCode.ToString("0000"));
            this._rootDocument.SetAttributeValue("AuditoriumNumber", exam.AuditoriumInfo.AuditoriumCode.ToString("0000"));
            this._rootDocument.SetAttributeValue("Place", exam.AuditoriumInfo.PositionNumber.ToString("000"));
            foreach (MapVerification current in maps)
            {
                XElement content = new XElement("Item");
                content.SetAttributeValue("Name", current.File);
                content.SetAttributeValue("Hash", current.Hash);
                if (current.File.StartsWith("header"))
                {
                    // Only header items carry Change, written as False; ChangeHash later sets it
                    // to True.
                    content.SetAttributeValue("Change", false.ToString());
                }
                this._rootDocument.Add(content);
            }
            this._rootDocument.Save(this._file);
        }

        public IEnumerable<MapVerification> Load()
        {
            // Lazy: elements are read only when enumerated. Each child needs Name and Hash
            // attributes, otherwise reading Value on the missing attribute throws
            // NullReferenceException.
            foreach (XElement element in this._rootDocument.Elements())
            {
                MapVerification map = new MapVerification();
                map.File = element.Attribute("Name").Value;
                map.Hash = element.Attribute("Hash").Value;
                XAttribute attribute = element.Attribute("IsDelete");
                if (attribute != null)
                {
                    // Convert.ToBoolean accepts True or False in any letter case, as written by
                    // the IsDelete marking in ProtocolVerification.
                    map.IsDelete = Convert.ToBoolean(attribute.Value);
                }
                yield return map;
            }
        }

        public void AddAttributeValue(string key, string attr, string value)
        {
            // The root is addressed by its Name. Before Save, or on a file without that attribute,
            // the root itself is not matched.
            if ((string)this._rootDocument.Attribute("Name") == key)
            {
                this._rootDocument.SetAttributeValue(attr, value);
            }
            else
            {
                this.TravelTree(this._rootDocument, key, attr, value);
            }
            // Every call rewrites the whole file, also when no element matched the key.
            this._rootDocument.Save(this._file);
        }

        /// <summary>
        /// Searches depth-first, checking the node before its children; the first element whose
        /// Name equals key gets the attribute and stops the search.
        /// </summary>
        private bool TravelTree(XElement node, string key, string attr, string value)
        {
            if ((string)node.Attribute("Name") == key)
            {
                node.SetAttributeValue(attr, value);
                return true;
            }
            foreach (XElement current in node.Elements())
            {
                if (this.TravelTree(current, key, attr, value))
                {
                    return true;
                }
            }
            return false;
        }

        public void ChangeHash(string key, string hash)
        {
            foreach (XElement current in this._rootDocument.Elements())
            {
                // Case-insensitive prefix match, so key header also matches names such as
                // HEADER1.xd. Every matching child is changed, and a match without a Change
                // attribute throws NullReferenceException.
                if (current.Attribute("Name").Value.ToUpper().StartsWith(key.ToUpper()))
                {
                    current.Attribute("Hash").Value = hash;
                    current.Attribute("Change").Value = true.ToString();
                }
            }
            this.Save();
        }

        public void Save()
        {
            if (this._rootDocument != null)
            {
                this._rootDocument.Save(this._file);
            }
        }

        public static IFormatFile CreateFile(string file)
        {
            IFormatFile result;
            try
            {
                result = new XmlFormatFile(file, true);
            }
            catch (Exception)
            {
                // Reaching here with an existing file means it could not be loaded. The empty
                // protocol then takes its Exam from the containing folder; for example, a file
                // inside Room12 gives Room12. Otherwise Exam stays null.
                if (File.Exists(file))
                {
                    result = new EmptyFormatFile
                    {
                        Exam = new DirectoryInfo(Path.GetDirectoryName(file)).Name
                    };
                }
                else
                {
                    result = new EmptyFormatFile();
                }
            }
            return result;
        }
    }
}
