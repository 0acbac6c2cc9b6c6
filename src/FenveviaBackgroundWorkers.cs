/*
 * Runs logon, PDF splitting and letter posting on BackgroundWorker threads, each class starting
 * its work from its constructor. The DoWork handler stores its result in a field, and the
 * RunWorkerCompleted handler reads that field and passes it to the caller's delegate. That
 * delegate runs in the synchronization context that was current when RunWorkerAsync was called.
 * FenveviaBackgroundPoster's three constructors share one sequence: copy the letter, check that
 * the file exists, check paper sizes, append attachments, check the size, then post. Any failure
 * becomes a FenveviaPostLetterException handed to the callback rather than thrown.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;

using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
   public class FenveviaBackgroundLogon
   {
      public delegate void LogonFinishedDelegate(bool _LoggedOn);

      public FenveviaBackgroundLogon(string _sUsername, string _sPassword, FenveviaWebApiWrapper _WebServerAPI, bool _bInitialWait, LogonFinishedDelegate _onFinished)
      {
         BackgroundWorker bw = new BackgroundWorker();

         // Waits one second first when _bInitialWait is set, then logs in. Any exception is traced
         // and leaves m_bLoggedOn false, so the callback cannot tell a thrown error from a false
         // result of Login.
         bw.DoWork += delegate(object o, DoWorkEventArgs args)
         {
            try
            {
               if (_bInitialWait)
               {
                  Thread.Sleep(1000);   // To ensure dialog has time to appear before server request.
               }

               m_bLoggedOn = _WebServerAPI.Login(_sUsername, _sPassword);
            }
            catch (Exception _ex)
            {
               FenveviaTracer.Error(_ex);
            }
         };

         // args.Error is not consulted, since exceptions are already caught inside DoWork.
         bw.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
         {
            _onFinished(m_bLoggedOn);
         };

         bw.RunWorkerAsync();
      }

      private bool m_bLoggedOn;
   }


   public class FenveviaBackgroundSplitter
   {
      public delegate void SplitProgressDelegate(int _Num);
      public delegate void SplitFinishedDelegate(FenveviaClientSplitLetterInfo[] _aSplits);

      /// <summary>
      /// Starts empty, so if a split throws, the exception ends up in args.Error, which the
      /// completion handler ignores, and _onFinished receives an empty array rather than null.
      /// </summary>
      private FenveviaClientSplitLetterInfo[] m_aSplitLetters = new FenveviaClientSplitLetterInfo[0];

		public FenveviaBackgroundSplitter(FenveviaClientLetterInfo _OriginalLetter, string _sKey, Rectangle _rcScan, SplitProgressDelegate _onProgress, SplitFinishedDelegate _onFinished)
		{
			BackgroundWorker bw = new BackgroundWorker();

			bw.DoWork += delegate(object o, DoWorkEventArgs args)
			{
				// Setting this inside DoWork comes after RunWorkerAsync has already started, but before
				// the split reports any progress.
				bw.WorkerReportsProgress = true;

				// The worker is passed in so the split can call ReportProgress, which would throw
				// InvalidOperationException if WorkerReportsProgress were still false.
				m_aSplitLetters = _OriginalLetter.SplitPdfByKeyword(_sKey, _rcScan, bw);
			};

			bw.ProgressChanged += delegate(object o, ProgressChangedEventArgs args)
			{
            // Passes through, unscaled, whatever number the split reports as its percentage.
            _onProgress(args.ProgressPercentage);
			};

			bw.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
			{
             _onFinished(m_aSplitLetters);
			};

			// The split begins as soon as the object is constructed, and the callback is the only
			// way to receive its result.
			bw.RunWorkerAsync();
		}

		public FenveviaBackgroundSplitter(FenveviaClientLetterInfo _OriginalLetter, int _pages, SplitProgressDelegate _onProgress, SplitFinishedDelegate _onFinished)
		{
			BackgroundWorker bw = new BackgroundWorker();

			bw.DoWork += delegate(object o, DoWorkEventArgs args)
			{
				// Has to be set before SplitPdfByPageCount reports progress through bw.
				bw.WorkerReportsProgress = true;

				m_aSplitLetters = _OriginalLetter.SplitPdfByPageCount(_pages, bw);
			};

			bw.ProgressChanged += delegate(object o, ProgressChangedEventArgs args)
			{
            _onProgress(args.ProgressPercentage);
			};

			bw.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
			{
             _onFinished(m_aSplitLetters);
			};

			bw.RunWorkerAsync();
		}
	}

   public class FenveviaBackgroundPoster
   {
      public delegate void PostFinishedDelegate(FenveviaClientLetterInfo _CLI, FenveviaClientLetterInfo [] _aAttachments, FenveviaPostLetterException _PLEX);
      public delegate void SplitPostFinishedDelegate(FenveviaClientSplitLetterInfo[] _aCSLI, int _Index, FenveviaClientLetterInfo[] _aAttachments, FenveviaPostLetterException _PLEX);
      public delegate void MergePostFinishedDelegate(FenveviaClientLetterInfo _CLI, FenveviaClientLetterInfo [] _aAttachments, int _Count, string _sAddressFile, string _sSubmitCode, FenveviaPostLetterException _PLEX);

      /// <summary>
      /// Stays null after a successful post, so a null exception in the callback signals success.
      /// </summary>
      private FenveviaPostLetterException m_PLEX;
      private FenveviaClientLetterInfo m_CLI;
      private FenveviaClientLetterInfo [] m_aAttachments;
      private FenveviaClientSplitLetterInfo [] m_aSplitLetters;
      private int m_Index;               
      /// <summary>
      /// Holds the return value of PostMailMergeLetter, and stays 0 when anything before or during
      /// that call throws.
      /// </summary>
      private int m_Count;
      private string m_sAddressFile = "";
      private string m_sSubmitCode = "";

      public FenveviaBackgroundPoster(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _TPI, FenveviaClientLetterInfo [] _aAttachments, int _postFlags, string _sPrescannedAddress, string[] _asCustomData, FenveviaWebApiWrapper _API, PostFinishedDelegate _onFinished)
      {
         FenveviaTracer.Trace("(_CLI=[{0}])", _CLI);

         // The caller's own objects are kept for the callback, while only the deep copy below is
         // changed and posted.
         m_CLI = _CLI;
         m_aAttachments = _aAttachments;

         BackgroundWorker bw = new BackgroundWorker();

         bw.DoWork += delegate(object o, DoWorkEventArgs args)
         {
            FenveviaClientLetterInfo CLITemp = null;

            try
            {
               CLITemp = (FenveviaClientLetterInfo)_CLI.DeepCopy(true);

               // Paper sizes are checked before AddAttachments runs and the file size after it, so
               // the size check sees the file as AddAttachments left it.
               CheckFileExists(CLITemp.PdfFileName);
					CheckPaperMatch(CLITemp, _TPI);
               AddAttachments(CLITemp, _aAttachments, _postFlags);
               CheckFileSize(CLITemp.PdfFileName);
               _API.PostLetterWithCustomData(CLITemp, _TPI, _postFlags, _sPrescannedAddress, _asCustomData);

            }
            catch (FenveviaPostLetterException _plex)
            {
               // Post errors are kept as they are, while any other exception is wrapped below with
               // a generic message followed by its own text.
               FenveviaTracer.Error(_plex.Message);
               m_PLEX = _plex;
            }
            catch (Exception exception)
            {
               FenveviaTracer.Error(exception);
               m_PLEX = new FenveviaPostLetterException(Properties.Resources.BackgroundWorkers_Error_Occurred_Post_Letter + " " + exception.Message);
            }
            finally
            {
               // Runs on success and failure alike and removes the copy's PDF. Finished is set on
               // the worker thread, so a caller polling it can see true before _onFinished has
               // run.
               if ((CLITemp != null) && CLITemp.PdfFileName.NotEmpty())
               {
                  System.IO.File.Delete(CLITemp.PdfFileName);
               }

               Finished = true;
            }
         };

         bw.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
         {
            _onFinished(m_CLI, m_aAttachments, m_PLEX);
         };

         bw.RunWorkerAsync();

      }

      // For split letter posts.
      public FenveviaBackgroundPoster(FenveviaClientSplitLetterInfo[] _aCSLI, int _Index, FenveviaClientTemplateInfo _TPI, FenveviaClientLetterInfo[] _aAttachments, int _postFlags, string _sPrescannedAddress, string[] _asCustomData, string _sSubmitCode, FenveviaWebApiWrapper _API, SplitPostFinishedDelegate _onFinished)
      {
         m_aSplitLetters = _aCSLI;
         m_Index = _Index;
         m_aAttachments = _aAttachments;

         BackgroundWorker bw = new BackgroundWorker();

         bw.DoWork += delegate(object o, DoWorkEventArgs args)
         {
            FenveviaClientLetterInfo CLI = null;

            try
            {
               // A negative _Index is not caught by this test. It fails on the array access
               // instead and is wrapped by the generic catch.
               if (_Index >= m_aSplitLetters.Length)
               {
                  throw new FenveviaPostLetterException(FenveviaPostLetterException.ErrorCodes.SplitCaseCorrupted, Properties.Resources.BackgroundWorkers_Split_Letters_Corrupted, String.Format(Properties.Resources.BackgroundWorkers_Index_Out_Of_Range, _Index));
               }

               // Unlike the single-letter post, the extracted split file is not deleted after
               // posting. A copy of it is posted, so that a retry does not attach pages twice.
               CLI = (FenveviaClientLetterInfo)m_aSplitLetters[_Index].ExtractLetterInfo().DeepCopy(true);
               // The submit code is set on the copy, so each split post carries the code the
               // caller passed in.
               CLI.SubmitCode = _sSubmitCode;

					CheckFileExists(CLI.PdfFileName);
					CheckPaperMatch(CLI, _TPI);
               AddAttachments(CLI, _aAttachments, _postFlags);
               CheckFileSize(CLI.PdfFileName);

               _API.PostLetterWithCustomData(CLI, _TPI, _postFlags, _sPrescannedAddress, _asCustomData);
            }
            catch (FenveviaPostLetterException _plex)
            {
               FenveviaTracer.Error(_plex.Message);
               m_PLEX = _plex;
            }
            catch (Exception exception)
            {
               FenveviaTracer.Error(exception);
               m_PLEX = new FenveviaPostLetterException(Properties.Resources.BackgroundWorkers_Error_Occurred_Post_Letter + " " + exception.Message);
            }
            finally
            {
               if ((CLI != null) && CLI.PdfFileName.NotEmpty())
               {
                  System.IO.File.Delete(CLI.PdfFileName);
               }

               Finished = true;
            }
         };

         bw.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
         {
            // The whole array and the index are returned, so the caller can tell which split this
            // result belongs to.
            _onFinished(m_aSplitLetters, m_Index, m_aAttachments, m_PLEX);
         };

         bw.RunWorkerAsync();
      }

      // For merged letter posts.
      public FenveviaBackgroundPoster(FenveviaClientLetterInfo _CLI, string _sAddressFile, FenveviaClientTemplateInfo _TPI, FenveviaClientLetterInfo[] _aAttachments, int _postFlags, string _sSubmitCode, FenveviaWebApiWrapper _API, MergePostFinishedDelegate _onFinished)
      {
         m_CLI = _CLI;
         m_aAttachments = _aAttachments;
         m_sAddressFile = _sAddressFile;
         m_sSubmitCode = _sSubmitCode;

         BackgroundWorker bw = new BackgroundWorker();

         bw.DoWork += delegate(object o, DoWorkEventArgs args)
         {
            FenveviaClientLetterInfo CLI = null;

            try
            {
               // As in the single-letter post, a deep copy is posted and deleted afterwards.
               CLI = (_CLI != null) ? (FenveviaClientLetterInfo)_CLI.DeepCopy(true) : null;

					// The address file is checked first, even when there is no letter. A null _CLI
					// skips every letter check and reaches PostMailMergeLetter as null.
					CheckFileExists(_sAddressFile);

               if (CLI != null)
               {
                  CheckFileExists(CLI.PdfFileName);
						CheckPaperMatch(CLI, _TPI);
                  AddAttachments(CLI, _aAttachments, _postFlags);
                  CheckFileSize(CLI.PdfFileName);
               }

               m_Count = _API.PostMailMergeLetter(CLI, _sAddressFile, _TPI, _postFlags, _sSubmitCode);
            }
            catch (FenveviaPostLetterException _plex)
            {
               FenveviaTracer.Error(_plex.Message);
               m_PLEX = _plex;
            }
            catch (Exception exception)
            {
               FenveviaTracer.Error(exception);
               m_PLEX = new FenveviaPostLetterException(Properties.Resources.BackgroundWorkers_Error_Occurred_Post_Letter + " " + exception.Message);
            }
            finally
            {
               if ((CLI != null) && CLI.PdfFileName.NotEmpty())
               {
                  System.IO.File.Delete(CLI.PdfFileName);
               }

               Finished = true;
            }
         };

         bw.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
         {
            _onFinished(m_CLI, m_aAttachments, m_Count, m_sAddressFile, m_sSubmitCode, m_PLEX);
         };

         bw.RunWorkerAsync();
      }

      /// <summary>
      /// Set only in the DoWork finally blocks and never reset, though the protected setter lets a
      /// derived class set it as well.
      /// </summary>
      public bool Finished
      {
			get; protected set;
      }

      private void CheckFileExists(string _sFilename)
      {
			if (!System.IO.File.Exists(_sFilename))
			{
            throw new FenveviaPostLetterException(String.Format(Properties.Resources.BackgroundWorkers_File_Does_Not_Exist, _sFilename));
			}
      }

      private void CheckFileSize(string _sFilename)
      {
         System.IO.FileInfo fileInfo = new System.IO.FileInfo(_sFilename);

         // Integer division in decimal megabytes: 16,999,999 bytes gives 16 and passes, while
         // 17,000,000 gives 17 and is rejected, so the real limit is just under 17,000,000 bytes.
         if ((fileInfo.Length / 1000000) > 16)
         {
            throw new FenveviaPostLetterException(FenveviaPostLetterException.ErrorCodes.FileTooLarge, String.Format(Properties.Resources.BackgroundWorkers_File_Too_Big, _sFilename), "Max allowed file size is 16 MB");
         }
      }


		/// <summary>
		/// Maps the two paper exceptions to InvalidValue post errors. The differing-size case
		/// reports the template's paper size and passes the original message as a third argument.
		/// Any other exception passes out unchanged to the poster's generic catch.
		/// </summary>
		private void CheckPaperMatch(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _TPI)
		{
			try
			{
				_CLI.CheckAllPageSizes(_TPI.Paper);
			}
			catch (FenveviaUnsupportedPaperException _upex)
			{
				throw new FenveviaPostLetterException(FenveviaPostLetterException.ErrorCodes.InvalidValue, _upex.Message);
			}
			catch (FenveviaDifferentPaperException _dpex)
			{
				throw new FenveviaPostLetterException(FenveviaPostLetterException.ErrorCodes.InvalidValue, String.Format(Raldator.ClientLibUtils.Properties.Resources.BackgroundWorkers_Paper_Size_Different, _TPI.Paper.Size), _dpex.Message);
			}
		}


		/// <summary>
		/// Does nothing for a null or empty attachment list. Otherwise it passes on whether
		/// _postFlags carries the AttachPagesInQuadPaperPost flag.
		/// </summary>
		private void AddAttachments(FenveviaClientLetterInfo _CLI, FenveviaClientLetterInfo[] _aAttachments, int _postFlags)
		{
			if ((_aAttachments != null) && (_aAttachments.Length > 0))
			{
				_CLI.AppendAttachmentsToFile(_aAttachments, _postFlags.HasFlag(DbaseUtils.PostingFlags.AttachPagesInQuadPaperPost));
			}
		}
	}
}
