// Stand-in for the job runtime that src/ was compiled against: the file, text, variable, zip and
// web actions, each doing the work that the job's calls ask for. Options that the job does not
// pass are not offered.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WinAutomation.Shared;
using WinAutomation.Shared.Runtime.Variants;

namespace WinAutomation.Actions.Runtime
{
    internal static class ActionFailure
    {
        /// <summary>
        /// Runs an action's work; a failure becomes the action error with the number given.
        /// </summary>
        internal static Variant Run(int errorId, Func<Variant> work)
        {
            try
            {
                return work();
            }
            catch (Exception exception) when (!(exception is ActionException))
            {
                throw new ActionException(errorId, exception.Message, exception);
            }
        }

        internal static void Run(int errorId, Action work)
        {
            Run(errorId, () => { work(); return null; });
        }
    }
}

namespace WinAutomation.Actions.Runtime.FileFolderActions
{
    public class FileFolderActions
    {
        public static void GetSpecialFolder(ref Variant specialFolderPath, int specialFolder)
        {
            specialFolderPath = new FolderVariant(Environment.GetFolderPath((Environment.SpecialFolder)specialFolder));
        }

        public static void CreateFolder(Variant createNewFolderIn, Variant newFolderName, ref Variant newFolder)
        {
            newFolder = ActionFailure.Run(1050102, () => new FolderVariant(Directory.CreateDirectory(Path.Combine(createNewFolderIn.ToString(), newFolderName.ToString())).FullName));
        }

        /// <summary>
        /// Deletes the folder's files and subfolders.
        /// </summary>
        public static void EmptyFolder(Variant folder)
        {
            ActionFailure.Run(1, () =>
            {
                DirectoryInfo directory = new DirectoryInfo(folder.ToString());
                foreach (FileInfo file in directory.GetFiles()) { file.Delete(); }
                foreach (DirectoryInfo subfolder in directory.GetDirectories()) { subfolder.Delete(true); }
            });
        }

        /// <summary>
        /// The folder's own files that match the pattern, unsorted.
        /// </summary>
        public static void GetFilesInFolder2(Variant folder, Variant fileFilter, ref Variant files, bool includeSubfolders, string sortBy, bool sortDescending, string thenSortBy, bool thenSortDescending, string lastSortBy, bool lastSortDescending)
        {
            files = ActionFailure.Run(1040501, () => new ListVariant<FileVariant>(Directory.GetFiles(folder.ToString(), fileFilter.ToString()).Select(path => new FileVariant(path))));
        }

        /// <summary>
        /// The file's lines as a list.
        /// </summary>
        public static void ReadTextFromFile(Variant file, ref Variant contents, bool storeAsList, int encoding)
        {
            contents = ActionFailure.Run(1040701, () => new ListVariant<TextVariant>(File.ReadAllLines(file.ToString()).Select(line => new TextVariant(line))));
        }
    }
}

namespace WinAutomation.Actions.Runtime.TextActions
{
    public class TextActions
    {
        /// <summary>
        /// The standard delimiter the job uses: a Windows line end, which its patterns expect.
        /// </summary>
        private const string NewLine = "\r\n";

        public static void JoinText(Variant listOfTexts, Variant customSeparator, ref Variant joinedText, int separatorType, int standardDelimiter, int delimiterTimes)
        {
            joinedText = new TextVariant(string.Join(NewLine, ((IEnumerable<Variant>)listOfTexts).Select(text => text.ToString())));
        }

        /// <summary>
        /// Splits on new lines, or with separator type 2 on the given regular expression.
        /// </summary>
        public static void SplitText(Variant text, Variant customSeparator, ref Variant results, int separatorType, int standardDelimiter, int delimiterTimes, bool isRegularExpression)
        {
            string[] parts = separatorType == 2 ? Regex.Split(text.ToString(), customSeparator.ToString()) : text.ToString().Split(new[] { NewLine }, StringSplitOptions.None);
            results = new ListVariant<TextVariant>(parts.Select(part => new TextVariant(part)));
        }

        public static void TrimText(Variant text, ref Variant trimmedText, int whatToTrim)
        {
            trimmedText = new TextVariant(text.ToString().Trim());
        }

        /// <summary>
        /// The given group of the first match of the regular expression; empty text when none.
        /// </summary>
        public static void ParseText(Variant text, Variant textToFind, Variant groupNumber, ref Variant matches, ref Variant firstMatch, bool isRegularExpression, bool firstOccurrenceOnly, bool option)
        {
            firstMatch = ActionFailure.Run(1, () => new TextVariant(Regex.Match(text.ToString(), textToFind.ToString()).Groups[(int)((NumericVariant)groupNumber).Value].Value));
        }

        /// <summary>
        /// Replaces every match of the regular expression.
        /// </summary>
        public static void ReplaceText(Variant text, Variant textToFind, Variant replaceWith, ref Variant replacedText, bool isRegularExpression, bool ignoreCase, bool option)
        {
            replacedText = new TextVariant(Regex.Replace(text.ToString(), textToFind.ToString(), replaceWith.ToString()));
        }
    }
}

namespace WinAutomation.Actions.Runtime.VariablesActions
{
    public class Variables
    {
        public static void SetVariable(Variant value, ref Variant variable)
        {
            variable = value;
        }

        public static void CreateNewList(ref Variant list)
        {
            list = new ListVariant<Variant>();
        }

        /// <summary>
        /// Appends to the list object itself, so the variable that holds it sees the item.
        /// </summary>
        public static void AddItemToList(Variant list, Variant item)
        {
            list.AddItem(item);
        }
    }
}

namespace WinAutomation.Actions.Runtime.ZipActions
{
    public class ZipActions
    {
        /// <summary>
        /// Extracts every entry into the folder. The last argument is taken as it is and not read.
        /// </summary>
        public static void UnzipFiles(Variant archive, Variant destinationFolder, Variant password, Variant extractedFiles, string key)
        {
            ActionFailure.Run(1070201, () =>
            {
                using (ZipArchive zip = ZipFile.OpenRead(archive.ToString()))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string target = Path.Combine(destinationFolder.ToString(), entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        if (entry.Name.Length > 0) { entry.ExtractToFile(target, true); }
                    }
                }
            });
        }
    }
}

namespace WinAutomation.Actions.Runtime.WebActions
{
    public class WebActions
    {
        /// <summary>
        /// Requests the URL through the default proxy and saves the body in the folder under the
        /// URL's file name.
        /// </summary>
        public static void DownloadFromWeb(Variant url, Variant userAgent, Variant authentication, Variant downloadFolder, Variant savedToProperty, Variant proxyHost, ref Variant proxyPort, ref Variant downloadedFile, bool option1, bool option2, bool option3, int timeoutSeconds, string method, bool option4, bool option5, bool option6, bool option7, string user, string password, Variant[] customHeaderNames, Variant[] customHeaderValues, bool[] customHeaders)
        {
            downloadedFile = ActionFailure.Run(1200101, () =>
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.ToString());
                request.UserAgent = userAgent.ToString();
                request.Method = method;
                request.Timeout = timeoutSeconds * 1000;
                string path = Path.Combine(downloadFolder.ToString(), Path.GetFileName(request.RequestUri.AbsolutePath));
                using (WebResponse response = request.GetResponse())
                using (Stream body = response.GetResponseStream())
                using (FileStream file = File.Create(path))
                {
                    body.CopyTo(file);
                }
                return new FileVariant(path);
            });
        }
    }
}
