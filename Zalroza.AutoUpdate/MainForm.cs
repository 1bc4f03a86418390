/*
 * Runs the update as a borderless splash form: Load starts bwDownLoad, whose DoWork logs, asks
 * each configured FTP server in turn for the package version, then downloads the matching zip into
 * the startup folder while reporting progress to pb. RunWorkerCompleted unzips the package into
 * the current directory only when DoWork returned a Version, then closes the form.
 * ReadUpdatePackageVersion must run before DownLoadUpdatePackage, because it leaves the chosen
 * server in Configer.UpdateServerAddress, which CreateFtpRequest reads for every request.
 * _IsSystemCall is set when the form starts closing and is read on the worker thread to stop the
 * download and withhold the result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using Library;
using Library.Log;

using DevExpress;
using DevExpress.XtraEditors;

using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Net;

namespace Zalroza.AutoUpdate
{
    public class MainForm : DevExpress.XtraEditors.XtraForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            pb = new DevExpress.XtraEditors.ProgressBarControl();
            bwDownLoad = new System.ComponentModel.BackgroundWorker();
            labMsg = new DevExpress.XtraEditors.LabelControl();
            (pb.Properties as System.ComponentModel.ISupportInitialize).BeginInit();
            base.SuspendLayout();
            // 
            // pb
            // 
            pb.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)  
            | System.Windows.Forms.AnchorStyles.Right));
            pb.EditValue = 0;
            pb.Location = new System.Drawing.Point(-1, 91);
            pb.Name = "pb";
            pb.Properties.Maximum = 1000;
            pb.Properties.Minimum = 0;
            pb.Properties.ShowTitle = true;
            pb.Properties.StartColor = System.Drawing.Color.Blue;
            pb.Properties.EndColor = System.Drawing.Color.WhiteSmoke;
            pb.Size = new System.Drawing.Size(454, 24);
            pb.TabIndex = 0;
            pb.TabStop = false;
            // 
            // bwDownLoad
            // 
            bwDownLoad.WorkerReportsProgress = true;
            bwDownLoad.DoWork += new DoWorkEventHandler(bwDownLoad_DoWork);
            bwDownLoad.ProgressChanged += new ProgressChangedEventHandler(bwDownLoad_ProgressChanged);
            bwDownLoad.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwDownLoad_RunWorkerCompleted);
            // 
            // labMsg
            // 
            labMsg.Location = new System.Drawing.Point(0, 0);
            labMsg.Name = "labMsg";
            labMsg.Size = new System.Drawing.Size(454, 110);
            labMsg.TabIndex = 1;
            labMsg.Text = resources.GetString("labMsg.Text");
            // 
            // MainForm
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(453, 115);
            base.ControlBox = false;
            base.Controls.Add(labMsg);
            base.Controls.Add(pb);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            base.Name = "MainForm";
            base.ShowIcon = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            base.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            base.Load += new EventHandler(MainForm_Load);
            (pb.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            base.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.ProgressBarControl pb;
        private BackgroundWorker bwDownLoad;
        #endregion

        private DevExpress.XtraEditors.LabelControl labMsg;

        /// <summary>
        /// Becomes true once the form starts closing; the worker thread reads it to leave the read
        /// loop and to skip setting e.Result.
        /// </summary>
        private bool _IsSystemCall = false;
        /// <summary>
        /// Counts download retries across the recursive calls and is never reset, so with
        /// Configer.TryCount of 5 there are at most 6 attempts in total.
        /// </summary>
        private int _TryCount = 0;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public MainForm()
        {
            InitializeComponent();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void MainForm_Load(object sender, EventArgs e)
        {
            //!启动下载工作线程
            if (!bwDownLoad.IsBusy)
            {
                // RunWorkerAsync throws InvalidOperationException while the worker is running, so
                // the IsBusy guard keeps a repeated Load from failing.
                bwDownLoad.RunWorkerAsync();
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close sets this, including the Close from RunWorkerCompleted, but only a close
            // while the worker is still running changes what it does.
            _IsSystemCall = true;
        }

        #region 工作线程
        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void bwDownLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            //!记录更新开始日志
            Log.Insert(SystemLogDefinition.UpdateStart);
            //!获取应用程序版本
            switch(ApplicationVersion.Status)
            {
                // Only these two statuses are logged, and neither stops the update; the local
                // version is not compared with the remote one.
                case FileStatus.None:
                    {
                        Log.Insert(SystemLogDefinition.ReadAppVersion);
                        break;
                    }
                case FileStatus.NotFound:
                    {
                        Log.Insert(SystemLogDefinition.ReadAppVersionError);
                        break;
                    }
            }

            //!获取更新程序版本
            Version updateVersion = ReadUpdatePackageVersion();
            // No server gave a version, so Result stays null and the completed handler closes the
            // form without unzipping.
            if (updateVersion == null) { return; }

            //!下载最新版本，重试后仍失败时不解压
            if (!DownLoadUpdatePackage(updateVersion)) { return; }

            // While the form is closing, Result is left null so a partly downloaded package is
            // never unzipped.
            if (!_IsSystemCall)
            {
                //!返回下载的版本
                e.Result = updateVersion;
            }
        }

        /// <summary>
        /// 更新下载状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void bwDownLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState carries a per-mille value from 0 to 1000, matching pb's Maximum of 1000;
            // ProgressPercentage is always passed as 0.
            pb.EditValue = Convert.ToDecimal(e.UserState);
        }

        /// <summary>
        /// 下载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void bwDownLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //!没有读到版本、下载失败或已取消时直接关闭，继续启动应用程序
            if (!(e.Result is Version)) { this.Close(); return; }

            //!下载完成后提示
            Log.Insert(SystemLogDefinition.DownLoadEnd);

            //!解压缩
            labMsg.Text = "正在更新……";
            // UnZip logs its own errors; the form closes either way, and Main then starts the
            // application.
            if (UnZip((Version)e.Result))
            {
                //!解压成功记录应用程序
                Log.Insert(SystemLogDefinition.UpdateEnd);
            }

            //!关闭窗体
            this.Close();
        }
        #endregion

        #region 更新工具
        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="version"></param>
        /// <returns>解压出错时为 false</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static bool UnZip(Version version)
        {
            try
            {
                //!获取解压程序
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(Path.Combine(Application.StartupPath, Configer.PackageName + version + Configer.PackageExtName))))
                {
                    var baseDirectory = Path.GetFullPath(Directory.GetCurrentDirectory());
                    // The trailing separator keeps the prefix check from accepting a sibling
                    // folder: with base C:\App, the path C:\AppX\a.dll would otherwise pass.
                    if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseDirectory += Path.DirectorySeparatorChar;
                    }

                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        // GetFullPath resolves ".." segments, so an entry named "..\a.dll" ends up
                        // outside the base directory and fails the check below.
                        var targetPath = Path.GetFullPath(Path.Combine(baseDirectory, theEntry.Name));
                        if (!targetPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                        {
                            // The rejected entry is logged by name and skipped; extraction goes on
                            // with the next entry.
                            Log.Insert(SystemLogDefinition.UnZipError, theEntry.Name);
                            continue;
                        }

                        var directoryName = Path.GetDirectoryName(theEntry.Name);
                        var fileName = Path.GetFileName(theEntry.Name);

                        //!建立解压目录
                        if (directoryName.Length > 0)
                        {
                            // Creates the parent folder of the resolved target; CreateDirectory
                            // does nothing when the folder already exists.
                            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        }

                        // An empty file name marks a directory entry such as "bin/", for which
                        // only the folder is created.
                        if (fileName.Length == 0)
                        {
                            continue;
                        }

                        //!解压文件
                        using (FileStream streamWriter = File.Create(targetPath))
                        {
                            int size;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // ZipInputStream.Read returns 0 at the end of the current entry,
                                // not the whole archive, so each file gets exactly its own bytes.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                // True even when some entries were skipped by the path check; only an exception
                // makes the result false.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing package file, is logged with its stack trace;
                // files already written are left in place.
                Log.Insert(SystemLogDefinition.UnZipError, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 下载更新程序包版本
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Version ReadUpdatePackageVersion()
        {
            //!按顺序尝试更新服务器，第一个能读到版本的作为更新服务器
            foreach (var address in Configer.UpdateServerAddresses)
            {
                // Stored in the shared static because CreateFtpRequest builds every URI from it;
                // after a successful read it remains the server used for the download.
                Configer.UpdateServerAddress = address.Trim();
                try
                {
                    // With the values in Configer this is the remote file /TT/TT.txt, whose whole
                    // text is the version.
                    var request = CreateFtpRequest(Configer.FtpDirectory + Configer.PackageName + ".txt", WebRequestMethods.Ftp.DownloadFile);
                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        //!获取远程文件的文件流
                        using (var sr = new StreamReader(response.GetResponseStream()))
                        {
                            // A text that Version cannot parse throws, is caught below, and the
                            // next server is tried.
                            return new Version(sr.ReadToEnd());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Insert(SystemLogDefinition.ReadUpdateVersionError, ex.StackTrace);
                }
            }
            // Reached when every server failed or the list was empty.
            return null;
        }

        /// <summary>
        /// 下载更新程序包
        /// </summary>
        /// <param name="version"></param>
        /// <returns>重试后仍下载失败时为 false</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool DownLoadUpdatePackage(Version version)
        {
            try
            {
                // Version.ToString prints only the components that were given, so the text "1.2"
                // yields TT1.2.zip.
                var packageFile = Configer.PackageName + version + Configer.PackageExtName;

                //!记录开始下载日志
                Log.Insert(SystemLogDefinition.DownLoadStart, packageFile);

                //!在界面线程更新提示，工作线程直接改动标签会使 Mono 的绘图缓冲被两个线程同时释放
                this.Invoke(new MethodInvoker(delegate
                {
                    labMsg.Text = labMsg.Text + "\r\n正在下载更新文件：" + packageFile;
                }));

                //!开始下载
                var request = CreateFtpRequest(Configer.FtpDirectory + packageFile, WebRequestMethods.Ftp.DownloadFile);

                long totalLength = 0;
                long currLength = 0;
                // A separate SIZE request on the same server; it returns 0 on failure, which keeps
                // the progress bar at 0 without stopping the download.
                totalLength = GetFileSize(request.RequestUri.AbsolutePath);

                //!获取远程文件的文件流
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    // File.Create truncates an existing file, so each retry starts the local
                    // package from zero.
                    using (var stream = File.Create(Path.Combine(Application.StartupPath, packageFile)))
                    {
                        //!获取响应文件流写入文件
                        using (var responseStream = response.GetResponseStream())
                        {
                            var byteBlock = new Byte[2 * 1024 * 1024];
                            int readSize = 0;
                            // _IsSystemCall is checked before every read: a close ends the loop
                            // with a partial file, the method still returns true, and DoWork then
                            // withholds the result.
                            while (!_IsSystemCall && (readSize = responseStream.Read(byteBlock, 0, byteBlock.Length)) > 0)
                            {
                                //!写入文件
                                stream.Write(byteBlock, 0, readSize);
                                currLength += readSize;

                                // Per-mille computed in long before narrowing: 5 MB read of 20 MB
                                // gives 5 * 1000 / 20 = 250, a quarter of the bar.
                                bwDownLoad.ReportProgress(0, totalLength > 0 ? Convert.ToInt32(currLength * 1000 / totalLength) : 0);
                            }
                        }
                    }
                }

                if (!_IsSystemCall)
                {
                    //!记录结束下载日志
                    Log.Insert(SystemLogDefinition.DownLoadEnd);
                }
                return true;
            }
            catch (Exception ex)
            {
                //!在界面线程更新提示
                this.Invoke(new MethodInvoker(delegate
                {
                    labMsg.Text = labMsg.Text + "\r\n下载出错，错误信息请查看日志文件";
                }));

                // Each failure appends another error line to the label and another log entry
                // before any retry.
                Log.Insert(SystemLogDefinition.DownLoadError, ex.StackTrace);

                //!重试
                if (_TryCount < Configer.TryCount)
                {
                    _TryCount++;
                    System.Threading.Thread.Sleep(2000);
                    // The retry runs on the worker thread after a 2 second pause, repeating the
                    // size query and recreating the local file.
                    return DownLoadUpdatePackage(version);
                }
                // Retries are used up; DoWork returns without a result, so nothing is unzipped.
                return false;
            }
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static long GetFileSize(string remotePath)
        {
            try
            {
                // remotePath is the AbsolutePath of the download URI, such as /TT/TT1.2.0.0.zip,
                // and CreateFtpRequest puts the current server in front of it again.
                var request = CreateFtpRequest(remotePath, WebRequestMethods.Ftp.GetFileSize);

                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    // For the GetFileSize method, ContentLength holds the remote file size.
                    return response.ContentLength;
                }
            }
            catch (Exception ex)
            {
                Log.Insert(SystemLogDefinition.DownLoadError, ex.StackTrace);
                return 0;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static FtpWebRequest CreateFtpRequest(string remotePath, string method)
        {
            var result = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + Configer.UpdateServerAddress + remotePath));
            result.Credentials = new NetworkCredential(Configer.FtpUserName, Configer.FtpPassword);
            result.UsePassive = true;
            result.KeepAlive = true;
            result.Method = method;
            // Binary mode transfers the zip bytes unchanged, without ASCII line-ending conversion.
            result.UseBinary = true;

            return result;
        }
        #endregion

    }
}
