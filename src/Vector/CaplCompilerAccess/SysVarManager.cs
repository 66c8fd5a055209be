using System;

namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// SysVarManager that is used for System variable management (Add internal only) for broadcasting changed system variables into all relevant user groups
    /// </summary>
    internal partial class SysVarManager : System.IDisposable
    {
		//mLoadedSVFiles uses the name of the system variable file as key and the file system timestamp of the file as the value which was taken at parsing time of the system variable handler CAPL source code
        private System.Collections.Generic.Dictionary<string, System.DateTime> mLoadedSvFiles = default(System.Collections.Generic.Dictionary<string, System.DateTime>);
        private unsafe SVInterface.ISVNamespace* mCurrentRootNamespace = default(SVInterface.ISVNamespace*); //Holds the current root namespace while the parsing process of the actual CAPL source code is about to perform

        /// <summary>
        /// Constructor
        /// </summary>
        public unsafe SysVarManager()
        {
            mCurrentRootNamespace = null;
            mLoadedSvFiles = new System.Collections.Generic.Dictionary<string, System.DateTime>();
        }

        /// <summary>
        /// Checks all system variables in the given list (iterator) are alreasdy loaded.
        /// </summary>
        /// <param name="systemVariables">Allows access srcpath of the loaded files</param>
        /// <returns>true if all loaded, false otherwise.</returns>
        private bool AreSystemVariablesAlreadyLoaded(System.Collections.Generic.List<string> systemVariables)
        {
            // Any difference in count means a file was added or removed. With equal counts,
            // finding every listed path below shows the two sets match, as long as the list holds
            // no duplicate paths. A null list throws here, and an empty list matches only an empty
            // cache.
            if (systemVariables.Count != this.mLoadedSvFiles.Count)
            {
                return false;
            }

            foreach (var svFilePath in systemVariables)
            {
                try
                {
                    // FileInfo throws on malformed paths, and the catch below turns that into "not
                    // loaded".
                    var systemVariablesFileInfo = new System.IO.FileInfo(svFilePath);

                    DateTime lastChangeTime;
                    // Keys use the default, case-sensitive string comparer, so the same file
                    // spelled in a different case counts as not loaded.
                    if (!this.mLoadedSvFiles.TryGetValue(svFilePath, out lastChangeTime))
                    {
                        return false;
                    }

                    // Check if the timestamp have been changed for this file.
                    if (systemVariablesFileInfo.LastWriteTime != lastChangeTime)
                    {
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Releases all resource used by the <see cref="CaplCompilerAccess.SysVarManager"/>
        /// object unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c>
        /// to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeManagedResources();
            }
        }

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);

            // Suppress finalization of this class object,
            // since all resources have been disposed of
            // and it is no longer necessary for finalization.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Forgets the loaded system variable files and the current root namespace.
        /// </summary>
        private unsafe void DisposeManagedResources()
        {
            mLoadedSvFiles.Clear();
            mCurrentRootNamespace = null;
        }
    }

}
