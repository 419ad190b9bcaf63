using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace MangaGrapper
{
    class MGRDataAccessor
    {
        private static StreamWriter writer;

        /// <summary>
        /// Appends one "name|URL" line to a file named after the site, in the working directory. On
        /// IOException it waits one second and retries with no limit on attempts.
        /// </summary>
        internal static void SaveManga(Manga manga)
        {
            try
            {
                using (writer = File.AppendText(manga.MangaSite.Name + ".txt"))
                {
                    lock (writer)
                    {
                        writer.WriteLine("{0}|{1}", manga.Name, manga.URL);
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
            catch (IOException)
            {
                Thread.Sleep(1000);
                SaveManga(manga);
            }
        }

        internal static ICollection<Manga> LoadManga(MangaSite mangaSite)
        {
            List<Manga> list = new List<Manga>();
            string path = mangaSite.Name + ".txt";
            // A missing file gives an empty list.
            if (File.Exists(path))
            {
                StreamReader reader = null;
                try
                {
                    reader = new StreamReader(path);
                    string line = string.Empty;
                    while ((line = reader.ReadLine()) != null)
                    {
                        try
                        {
                            // A line without a '|' throws on tokens[1] and is skipped.
                            string[] tokens = line.Split('|');
                            Manga m = new Manga();
                            m.Name = tokens[0];
                            m.URL = tokens[1];
                            m.MangaSite = mangaSite;
                            list.Add(m);
                        }
                        catch
                        {
                        }
                    }
                    if (reader != null) reader.Close();
                }
                catch
                {
                    if (reader != null) reader.Close();
                    // Any read failure restarts the whole load after one second; lines already
                    // read are dropped.
                    Thread.Sleep(1000);
                    return LoadManga(mangaSite);
                }
            }
            return list;
        }
    }
}
