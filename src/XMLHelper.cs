/*
 * Writes an object of type T to an XML file and reads one back with XmlSerializer. SaveObjAsXml
 * creates or overwrites the file and returns true, and DecodeXML returns default(T) when the file
 * does not exist. Both write any exception to the console and rethrow it, so the caller still
 * receives the original failure.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ZALLALIA
{
    /// <summary>
    /// XML辅助类
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// 对象保存到XML文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool SaveObjAsXml<T>(T obj, string fileName)
        {
            try
            {
                // The using block closes the file also when Serialize throws.
                using (FileStream w_Fs = new FileStream(fileName, FileMode.Create))
                {
                    XmlSerializer w_xmlSearializer = new XmlSerializer(typeof(T));
                    w_xmlSearializer.Serialize(w_Fs, obj);
                    w_Fs.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        /// <summary>
        /// XML文件对象的解析
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T DecodeXML<T>(string fileName)
        {
            try
            {
                // Only a missing file yields default(T); an empty or malformed file makes
                // Deserialize throw.
                if (!File.Exists(fileName))
                {
                    return default(T);
                }
                using (FileStream w_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer w_xmlSearializer = new XmlSerializer(typeof(T));
                    T w_Config = (T)w_xmlSearializer.Deserialize(w_Fs);
                    w_Fs.Close();
                    return w_Config;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }

        }
    }
}
