/*
 * Binds the installation-path page to the shared bundle. The install path, documentation path and
 * shortcut choices are all read from and written to Bundle or Bundle.Planner rather than stored
 * here. A folder picker builds a new install path from the chosen directory and assigns it through
 * the InstallationPath setter.
 */
using System;
using PackageManager.GUI.ViewModels.Base;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using System.Windows.Forms;
using PackageManager.Installer.Enums;
using System.Windows;

namespace PackageManager.GUI.ViewModels.DirectoriesPath
{
    internal class DirectoriesPathViewModel : ConstantBaseViewModel
    {
        private const bool DesktopIconsDefualt = true;
        private const bool ProgramMenuIconsDefualt = true;

        private ICommand setLocationPathCommand;
        public DirectoriesPathViewModel()
        {
        }

        public ICommand SetLocationPathCommand
        {
            get
            {
                if (setLocationPathCommand == null)
                {
                    setLocationPathCommand = new RelayCommand(SetLocationPathExecute, SetLocationPathCanExecute);
                }
                return setLocationPathCommand;
            }
        }

        private bool SetLocationPathCanExecute(object e)
        {
            // The folder picker is enabled only while the bundle state is NotPresented.
            return Bundle.Detector.State == EState.NotPresented;
        }
        private void SetLocationPathExecute(object e)
        {
            using (var fbd = new FolderBrowserDialog())
            {
                fbd.RootFolder = Environment.SpecialFolder.MyComputer;
                // Cancelling the dialog or choosing a blank path leaves the installation path
                // unchanged.
                if (fbd.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    // The product folder is always appended, so picking C:\Tools gives C:\Tools\
                    // followed by Bundle.FenleVikFolder.
                    string newPath = fbd.SelectedPath +@"\"+ Bundle.FenleVikFolder;
                    SetInstallationPath(newPath);
                }
            }
        }

        public string InstallationPath
        {
            get { return Bundle.InstallationPath; }
            set
            {
                // DocumentationPath is announced too because its getter reads
                // Bundle.DocumentationPath, so bound views re-read it along with InstallationPath.
                Bundle.SetInstallationPath(value);
                OnPropertyChanged("DocumentationPath");
                OnPropertyChanged("InstallationPath");
            }
        }


        public string DocumentationPath
        {
            get { return Bundle.DocumentationPath; }
        }

        public bool ProgramMenuShortcutsChecked
        {
            get { return Bundle.Planner.InstallProgramMenuShortcut; }
            set
            {
                // The choice is stored only on the bundle planner; this view model keeps no copy
                // of it.
                Bundle.Planner.InstallProgramMenuShortcut = value;
                OnPropertyChanged("ProgramMenuShortcutsChecked");
            }
        }

        public bool DesktopShortcutsChecked
        {
            get { return Bundle.Planner.InstallDesktopShortcut; }
            set
            {
                Bundle.Planner.InstallDesktopShortcut = value;
                OnPropertyChanged("DesktopShortcutsChecked");
            }
        }
        /// <summary>
        /// Goes through the InstallationPath setter so that the bundle update and both
        /// notifications happen together.
        /// </summary>
        private void SetInstallationPath(string path)
        {
            InstallationPath = path;
        }

    }
}
