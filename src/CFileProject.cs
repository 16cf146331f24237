/*
 * Tracks the directories that test files were opened from and the .rct and .rctp names in each, so
 * the open file can be located by two one-based indices. FileDocumentPath and FilePath are
 * parallel lists: entry k of FilePath holds the file names found in directory k. GetPath must run
 * after OpenFile holds a full backslash path; it rescans that directory, then sets
 * FileOpenDocumentIndex and FileOpenIndex.
 */
using System.Collections.Generic;
using System.IO;

namespace ZALLALIA
{
    /// <summary>
    /// 已打开文件所在目录及目录下测试文件的管理
    /// </summary>
    public class CFileProject
    {
        public List<string[]> FilePath { get; set; }
        public List<string> FileDocumentPath { get; set; }
        public string OpenFile { get; set; }
        public int FileOpenDocumentIndex { get; set; }
        public int FileOpenIndex { get; set; }
        public List<string> CurrentDocumentRCTPPath { get; set; }

        public CFileProject()
        {
            FilePath = new List<string[]>();
            FileDocumentPath = new List<string>();
            OpenFile = string.Empty;
            FileOpenDocumentIndex = 0;
            FileOpenIndex = 0;
            CurrentDocumentRCTPPath = new List<string>();
        }

        ~CFileProject()
        {
        }

        public void GetPath()
        {
            GetChildfilePath();
            UpdateOpenIndex();
        }

        private bool GetChildfilePath()
        {
            CurrentDocumentRCTPPath.Clear();
            // The directory is everything before the last backslash; a path without one makes
            // Remove throw.
            string directory = OpenFile.Remove(OpenFile.LastIndexOf("\\"));
            if( !FileDocumentPath.Contains(directory) )
            {
                FileDocumentPath.Add(directory);
            }
            FileOpenDocumentIndex = FileDocumentPath.IndexOf(directory) + 1;
            string[] files = Directory.GetFiles(directory);
            int testFileCount = 0;
            string[] testFiles;
            int index;
            // Example: a.rct, b.txt and c.RCTP give testFiles {a.rct, c.RCTP} in
            // Directory.GetFiles order and CurrentDocumentRCTPPath {c.RCTP}; a mixed-case
            // extension such as d.Rct is dropped.
            for( int i = 0; i < files.Length; i++ )
            {
                int separatorIndex = files[i].LastIndexOf("\\");
                string fileName = files[i].Remove(0, separatorIndex + 1);
                string extension = fileName.Remove(0, fileName.LastIndexOf('.') + 1);
                if( extension == "rct" || extension == "RCT" || extension == "rctp" || extension == "RCTP" )
                {
                    files[i] = fileName;
                    testFileCount++;
                    if( extension == "rctp" || extension == "RCTP" )
                    {
                        CurrentDocumentRCTPPath.Add(files[i]);
                    }
                }
                else
                {
                    files[i] = null;
                }
            }
            testFiles = new string[testFileCount];
            index = 0;
            for( int i = 0; i < files.Length; i++ )
            {
                if( files[i] != null )
                {
                    testFiles[index] = files[i];
                    index++;
                }
            }
            // A new directory is appended last to FileDocumentPath, so appending here keeps both
            // lists aligned; a known directory has its list replaced.
            if( FilePath.Count < FileOpenDocumentIndex )
            {
                FilePath.Add(testFiles);
            }
            else
            {
                FilePath[FileOpenDocumentIndex - 1] = testFiles;
            }
            return true;
        }

        public void UpdateOpenIndex()
        {
            string directory = OpenFile.Remove(OpenFile.LastIndexOf('\\'));
            string fileName = OpenFile.Remove(0, OpenFile.LastIndexOf('\\') + 1);
            // The directory must have been scanned already, otherwise the index is 0 and
            // FilePath[-1] throws.
            FileOpenDocumentIndex = FileDocumentPath.IndexOf(directory) + 1;
            // Names are compared exactly, case included; the last match wins, and with no match
            // FileOpenIndex keeps its old value.
            for( int i = 0; i < FilePath[FileOpenDocumentIndex - 1].Length; i++ )
            {
                if( fileName == FilePath[FileOpenDocumentIndex - 1][i] )
                {
                    FileOpenIndex = i + 1;
                }
            }
        }
    }
}
