/*
 * Abstract base for the CSV and spreadsheet writers. It holds the absolute and relative output
 * folders and the log, declares the open, write and close contract, and provides
 * GetUniqueFilePath. Both shown subclasses call GetUniqueFilePath from Open. That call also sets
 * RelativeFilePath to the matching path under the relative folder, so the property is valid once
 * Open has succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using XECEEL2Shared.Support.Log;


namespace AssociatedDataService.Writers.FileWriters
{
    public abstract class FileWriter : IFileWriter
    {
        /// <summary>
        /// Files are created under _rootFolder. The same file name combined with
        /// _relativeRootFolder gives RelativeFilePath.
        /// </summary>
        private readonly string _rootFolder;
        private readonly string _relativeRootFolder;

        internal FileWriter(string rootFolder, string relativeRootFolder, Xeceel2ApplicationLog applicationLog)
        {
            _rootFolder = rootFolder;
            _relativeRootFolder = relativeRootFolder;
            ApplicationLog = applicationLog;
        }

        protected Xeceel2ApplicationLog ApplicationLog { get; }

        #region IFileWriter interface

        public abstract bool IsOpen { get; }

        public abstract bool HasSheets { get; }

        public abstract uint NoOfSheets { get; }

        /// <summary>
        /// Set by GetUniqueFilePath, so it describes the most recently chosen path.
        /// </summary>
        public string RelativeFilePath { get; protected set; }

        public abstract bool Open(string id, string name);

        public abstract bool Close();

        public abstract bool Write(List<object> listData);

        #endregion // IFileWriter interface

        #region Methods

        public string GetUniqueFilePath(string id)
        {
            try
            {
                // Only the file name and extension of id are used. Any directory part is dropped,
                // and the file goes under _rootFolder.
                string name      = Path.GetFileNameWithoutExtension(id);
                string extension = Path.GetExtension(id);

                int curNo      = 0;
                string newPath = Path.Combine(_rootFolder, name + extension);
                string newRelativePath = Path.Combine(_relativeRootFolder, name + extension);

                // A counter goes before the extension until no file exists at that path. With
                // data.xlsx and data_1.xlsx present, the result is data_2.xlsx.
                while (File.Exists(newPath))
                {
                    // Add counter to file name to make unique
                    var newName  = $"{name}_{++curNo}{extension}";
                    newPath      = Path.Combine(_rootFolder, newName);
                    newRelativePath = Path.Combine(_relativeRootFolder, newName);
                }

                // Assigned only on success; after an exception the previous value remains and null
                // is returned.
                RelativeFilePath = newRelativePath;

                return newPath;
            }
            catch (Exception ex)
            {
                ApplicationLog?.Log($"Associated data: Error when creating unique file path for file writer with id ({id})",
                    Xeceel2ApplicationLog.SEVERITY.ERROR, ex);

                return null;
            }
        }

        #endregion // Methods
    }
}
