/*
 * Reads comma-separated text from a local file with File.ReadAllLines, or from a URL with a web
 * request, and turns it into columns. GetListFromCSV takes its lines from GetCSV and builds one
 * list per header field from the first line. It skips the next two lines and appends each later
 * line's fields to the matching column lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace JALVETEC.Core.NIO
{
    public class CSV
    {
        //internet CSV Load
        private static string[] GetDataFromCSVURL(string url)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            using var response = (HttpWebResponse)webRequest.GetResponse();
            using var reader = new StreamReader(response.GetResponseStream());
            var allText = reader.ReadToEnd();

            return allText.Split('\n');
        }

        /// <summary>
        /// get string list from local CSV file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<List<string>> GetListFromCSV(string path)
        {
            string[] lines = GetCSV(path);
            List<List<string>> result = new List<List<string>>();

            for (int i = 0; i < lines.Length; i++)
            {
                //Table
                if (i == 0)
                {
                    string[] tables = lines[i].Split(',');
                    foreach (string category in tables)
                    {
                        List<string> list = new List<string>();
                        list.Add(category);
                        result.Add(list);
                    }
                }
                //Data start from index 3
                if (i > 2)
                {
                    string[] parse = lines[i].Split(',');
                    // Fields past the header's count are dropped, and a short row leaves the later
                    // columns shorter, so column lists can differ in length. Every comma splits,
                    // with no handling of quoted fields.
                    for (int j = 0; j < parse.Length && j < result.Count; j++)
                    {
                        result[j].Add(parse[j]);
                    }
                }
            }
            // An empty file gives an empty list, because no header row creates any columns.
            return result;
        }

        

        /// <summary>
        /// local CSV file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] GetCSV(string path)
        {
            return System.IO.File.ReadAllLines(path);
        }
    }
}
