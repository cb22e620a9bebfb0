/*
 * Loads data tables as text. ReadXml parses an XML text asset from Resources, and
 * ParseDataTableXmlDoc flattens the result into a JSON array of row objects.
 * ReadCastingDataTableFile reads an encoded file from streaming assets and turns it back into
 * UTF-8 text. Both readers return null when the source is missing.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using UnityEngine;

namespace DataTable
{
    class DataUtility
    {
        public static XmlDocument ReadXml(string filepath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the XML are not fetched during Load.
                doc.XmlResolver = null;
                UnityEngine.Object resObj = Resources.Load(filepath);

                if (resObj != null)
                {
                    byte[] bytes = ((TextAsset)resObj).bytes;
                    MemoryStream content = new MemoryStream(bytes);
                    doc.Load(content);
                    return doc;
                }
                return null;
            }
            catch
            {
                Debug.LogError(filepath + "open error");
                return null;
            }
        }

        public static JSONObject ParseDataTableXmlDoc(XmlDocument doc)
        {
            JSONObject json = new JSONObject();
            json.type = JSONObject.Type.ARRAY;

            // Each child of a top-level node is one row, and each of that row's child elements
            // becomes a string field named after the element, so <Id>3</Id> gives "Id":"3".
            foreach (XmlNode node in doc.ChildNodes)
            {
                foreach (XmlNode n in node)
                {
                    JSONObject jsonObj = new JSONObject();
                    foreach (XmlNode valueNode in n)
                    {
                        jsonObj.AddField(valueNode.Name, valueNode.InnerText);
                    }

                    json.Add(jsonObj);
                }
            }

            return json;
        }

        public static string ReadCastingDataTableFile(string filepath)
        {
            Debug.Log(Application.persistentDataPath);
            string m_DataPath = Application.streamingAssetsPath + "/" + filepath;

            if (File.Exists(m_DataPath))
            {
                {
                    FileStream fs = new FileStream(m_DataPath, FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(fs);
                    byte[] buffer = new byte[1024 * 1024];
                    List<byte> allbuffer = new List<byte>();
                    int allCount = 0;

                    // Reads in 1 MiB chunks until the byte count reaches the file length.
                    while (allCount < fs.Length)
                    {
                        int count = reader.Read(buffer, 0, buffer.Length);
                        allCount += count;

                        for (int i = 0; i < count; ++i)
                        {
                            byte b = buffer[i];
                            // The compound shifts keep the result a byte, so this swaps the two
                            // four-bit halves: 0x16 becomes 0x61.
                            byte high = b;
                            high <<= 4;
                            byte low = b;
                            low >>= 4;
                            allbuffer.Add((byte)(high | low));
                        }
                    }

                    fs.Close();
                    reader.Close();
                    byte[] b3 = allbuffer.ToArray();
                    // The swapped bytes are Base64 text; decoding that text gives the UTF-8 bytes
                    // of the returned string.
                    string strDeserialize = System.Text.Encoding.ASCII.GetString(b3);

                    byte[] bytes = Convert.FromBase64String(strDeserialize);
                    return Encoding.UTF8.GetString(bytes);
                }
            }
            else
            {
                return null;
            }
        }
    }
}
