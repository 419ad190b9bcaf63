/*
 * Stores each site's manga as lines of name and URL separated by '|', in a text file named after
 * the site in the working directory, and reads them back as Manga objects tied to that site. On an
 * IOException, both methods wait one second and call themselves again, with no limit on attempts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace MangaGrapper
{
    class MGRDataAccessor
    {
        private static StreamWriter writer;
        private static readonly object writerLock = new object();

        /// <summary>
        /// Appends one line per call. The lock is held while the file is open, so concurrent saves
        /// from this process are written one after another.
        /// </summary>
        internal static void SaveManga(Manga manga)
        {
            try
            {
                // One lock for all calls, as the writer field is shared by every site's file.
                lock (writerLock)
                {
                    using (writer = File.AppendText(manga.MangaSite.Name + ".txt"))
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
            // If the site has no file, the result is an empty list.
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
                            // A line without '|' throws at tokens[1] and is skipped by the empty
                            // catch. Tokens after the second are ignored, so a line such as A|B|C
                            // gives name A and URL B.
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
                catch (IOException)
                {
                    if (reader != null) reader.Close();
                    // An IOException, such as the file being written, restarts the whole load after
                    // one second; lines already read are dropped. Other failures reach the caller.
                    Thread.Sleep(1000);
                    return LoadManga(mangaSite);
                }
            }
            return list;
        }
    }
}
