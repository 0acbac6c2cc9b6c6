/*
 * Wraps a letter PDF for the client side. It renders cached JPEG previews of one page merged with
 * a background, reads the address text from a template box on page 1, and splits a multi-page PDF
 * into page ranges, either where a keyword appears or every fixed number of pages. Each range
 * becomes a split letter record that only points into the source PDF until ExtractLetterInfo
 * copies its pages into a separate file. The file also holds a modal one- or two-field input
 * dialog with optional validation, and a helper that blinks a control's background on a timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Raldator.LibUtils;
using Raldator.ClientLibUtils.Properties;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Drawing.Color;


namespace Raldator.ClientLibUtils
{
	public class FenveviaClientLetterInfo : FenveviaLetterInfo
	{
		public const string XML_ERRCODE = "error_code";
		public const string XML_INNERMSG = "inner_message";
		public const string XML_WARNING = "warning";
		public const string XML_COUNT = "count";
		public const string XML_RETURNEDLETTER = "returned_letter";

		/// <summary>
		/// Name is taken from the file name only when a path is given. Previews cache under the
		/// user data folder's "tmp" subfolder, and the details flag stays false.
		/// </summary>
		public FenveviaClientLetterInfo(string _sPdfFileName)
			: base(_sPdfFileName, 1)
		{
			if( _sPdfFileName.NotEmpty() )
			{
				this.Name = Path.GetFileName(_sPdfFileName);
			}
			base.CachePath = Path.Combine(ProductSettings.UserDataFolder, "tmp");
			this.Type = DbaseUtils.LetterTypes.FormLetter;
			m_bDetailsLoaded = false;
		}

		/// <summary>
		/// Chains to the path-only constructor first, so Name is then replaced by the given letter
		/// name.
		/// </summary>
		public FenveviaClientLetterInfo(string _sPdfFileName, string _sLetterName, int _PageCt, FenveviaPaperInfo _PI)
			: this(_sPdfFileName)
		{
			this.Pages = _PageCt;
			this.Paper = _PI;
			this.Name = _sLetterName;
			m_bDetailsLoaded = true;
		}

		/// <summary>
		/// Builds the cache key from the PDF name, background, duplex and colour flags and page.
		/// For example, letter.pdf with background "bg1", page 3, simplex and colour gives
		/// "tmp\letter.pdf_bg1_SC0003.jpg". A null background gives "none". CreatePreviewImageFile
		/// stores the image under this same name, so callers can test the cache by it.
		/// </summary>
		public string GetPreviewImageFileName(FenveviaClientBackgroundInfo _BGI, int _Page, bool _bSimplex, bool _bColour)
		{
			return string.Format("{0}_{1}_{2}{3}{4:0000}.jpg",
				Path.Combine(base.CachePath, Path.GetFileName(base.PdfFileName)),
				_BGI != null ? _BGI.Name : "none",
				_bSimplex ? 'S' : 'D',
				_bColour ? 'C' : 'M',
				_Page);
		}

		/// <summary>
		/// Merges the page with the background into a temporary PDF, then renders it to a JPEG in
		/// the cache folder. The finally block deletes the temporary PDF even when merging or
		/// rendering throws, and the exception then reaches the caller.
		/// </summary>
		public string CreatePreviewImageFile(FenveviaClientBackgroundInfo _BGI, int _Page, bool _bSimplex, bool _bColour, FenveviaPaperInfo _outPaperSize=null)
		{
			string sRet = string.Empty;
			string sTmpFile = Utils.GetLocalTempFileName(".pdf");
			try
			{
				PdfPrintUtils.MergeSinglePageWithBackground(sTmpFile, base.PdfFileName, _Page, _BGI, _bSimplex, _outPaperSize);
				string sJpegFileName = PdfConverter.CreateImageFilesFromPdf(sTmpFile, base.CachePath, "_", _bColour, 120);
				sRet = GetPreviewImageFileName(_BGI, _Page, _bSimplex, _bColour);
				// The converter picks its own output name, so the image is moved to the
				// predictable preview name.
				Utils.FileForceMove(sJpegFileName, sRet);
			}
			finally
			{
				File.Delete(sTmpFile);
			}

			return sRet;
		}
		/// <summary>
		/// Only page 1 is scanned, inside the template's address box. A missing file leaves Address
		/// unchanged. Any exception is logged and swallowed, so callers cannot tell a failure from
		/// an absent file.
		/// </summary>
		public void LoadAddress(FenveviaClientTemplateInfo _TPI)
		{
			PdfReader reader = null;
			try
			{
				if (File.Exists(base.PdfFileName))
				{
					//Read Address from Pdf
					reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(base.PdfFileName, true);
					string sTmp = PdfPrintUtils.ScanTextRectangle(reader, 1, _TPI.AddressBox, false);
					sTmp = PdfPrintUtils.CleanExtractedAddressString(sTmp);
					base.Address = new FenveviaAddressInfo(sTmp, 0, "", "");
				}
			}
			catch (FenveviaUnsupportedPaperException ex) { FenveviaTracer.Error(ex); }
			catch (Exception ex) { FenveviaTracer.Error(ex); }
			finally
			{
				if (reader != null)
				{ reader.Close(); }
			}
		}
		/// <summary>
		/// Opens the PDF on every call and searches only page 1. Exceptions propagate after the
		/// reader is closed.
		/// </summary>
		public bool IsFoundOnFirstPage(string _sKey, Rectangle _rcScan)
		{
			PdfReader reader = null;
			try
			{
				reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(base.PdfFileName, true);
				return PdfPrintUtils.FindInPage(_sKey, reader, 1, _rcScan);
			}
			finally
			{
				if (reader  != null)
				{ reader.Close(); }
			}
		}
		/// <summary>
		/// A page containing the keyword starts a new document, unless no pages have been collected
		/// yet. Example: 5 pages with the key on pages 1 and 4. Page 1 matches but iPages is 0, so
		/// nothing is emitted. Page 4 emits 000001 (start 1, 3 pages), and the finally block adds
		/// 000002 (start 4, 2 pages). Without any match the whole PDF becomes one document. Page
		/// 1's size serves as the paper for all of them.
		/// </summary>
		public FenveviaClientSplitLetterInfo[] SplitPdfByKeyword(string _sKey
			, Rectangle _rcScan
			, BackgroundWorker _BW = null)
		{
			FenveviaTracer.Trace("(sKey='{0}', rcScan={1})", _sKey, _rcScan.ToString());
			PdfReader reader = null;
			FenveviaPaperInfo PI = null;
			int iStartPage = 1;
			int iPages = 0;
			int iDocCt = 1;
			List<FenveviaClientSplitLetterInfo> oRet = new List<FenveviaClientSplitLetterInfo>();

			try
			{
				reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(base.PdfFileName, true);
				int iCt = reader.NumberOfPages;
				PI = new FenveviaPaperInfo(reader.GetPageSize(1));
				for (int i = 1; i <= iCt; i++)
				{
					if (PdfPrintUtils.FindInPage(_sKey, reader, i, _rcScan)
						 && iPages > 0)
					{
						FenveviaTracer.Trace("() - new split doc {0} at page {1}, pages={2}"
							, iDocCt, iStartPage, iPages);

						FenveviaClientSplitLetterInfo CSLI = new FenveviaClientSplitLetterInfo(base.PdfFileName, iDocCt.ToString("D6")
							, iStartPage
							, iPages
							, PI);

						oRet.Add(CSLI);
						if (_BW != null) { _BW.ReportProgress(iDocCt); }
						iDocCt++;
						iPages = 0;
						// The matching page becomes the first page of the next document, and the
						// increment below counts it.
						iStartPage = i;
					}

					iPages++;
				}
			}
			catch (Exception ex) { FenveviaTracer.Error(ex); throw; }
			finally
			{
				// After the loop, the pages collected since the last match form the final
				// document.
				if (iPages > 0)
				{
					//Add last doc
					FenveviaClientSplitLetterInfo CSLI = new FenveviaClientSplitLetterInfo(base.PdfFileName, iDocCt.ToString("D6")
						, iStartPage
						, iPages
						, PI);

					oRet.Add(CSLI);
				}

				if (reader != null) { reader.Close(); }
			}

			// Progress values are running document counts rather than percentages, and 0 signals
			// completion.
			if (_BW != null) { _BW.ReportProgress(0); }
			FenveviaTracer.Trace("() - returns {0} items", oRet.Count);
			return oRet.ToArray();
		}
		/// <summary>
		/// Emits a document each time SplitCount pages have been counted. Example: 7 pages with a
		/// count of 3 give starts 1, 4 and 7, with 3, 3 and 1 pages. A count of 1 or less yields
		/// single-page documents, because the check passes after every increment.
		/// </summary>
		public FenveviaClientSplitLetterInfo[] SplitPdfByPageCount(int _SplitCount, BackgroundWorker _BW = null)
		{
			FenveviaTracer.Trace("(SplitCount='{0}')", _SplitCount);
			PdfReader reader = null;
			FenveviaPaperInfo PI = null;
			int iStartPage = 1;
			int iPages = 0;
			int iDocCt = 1;
			List<FenveviaClientSplitLetterInfo> oRet = new List<FenveviaClientSplitLetterInfo>();

			try
			{
				reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(base.PdfFileName, true);
				int iCt = reader.NumberOfPages;
				PI = new FenveviaPaperInfo(reader.GetPageSize(1));
				for(int i = 1; i <= iCt; i++)
				{
					iPages++;
					if (iPages >= _SplitCount)
					{
						FenveviaTracer.Trace("() - new split doc {0} at page {1}, pages={2}"
							, iDocCt, iStartPage, iPages);
						
						FenveviaClientSplitLetterInfo CSLI = new FenveviaClientSplitLetterInfo(base.PdfFileName, iDocCt.ToString("D6")
							, iStartPage
							, iPages
							, PI);

						oRet.Add(CSLI);
						if(_BW != null)	{ _BW.ReportProgress(iDocCt); }
						iDocCt++;
						// The start must advance before iPages is reset, or the next range would
						// begin at the old start.
						iStartPage += iPages;
						iPages = 0;
					}
				}
			}
			catch (FenveviaUnsupportedPaperException ex) 
			{ FenveviaTracer.Error(ex); throw;}
			catch (Exception ex) 
			{ FenveviaTracer.Error(ex); throw; }
			finally
			{
				if(iPages > 0)
				{
					//Add last doc
					FenveviaClientSplitLetterInfo CSLI = new FenveviaClientSplitLetterInfo(base.PdfFileName, iDocCt.ToString("D6")
						, iStartPage
						, iPages
						, PI);

					oRet.Add(CSLI);
				}

				if (reader != null) {reader.Close();}
			}

			if(_BW != null)	{ _BW.ReportProgress(0); }
			FenveviaTracer.Trace("() - returns {0} items", oRet.Count);
			return oRet.ToArray();
		}
	}	//FenveviaClientLetterInfo Class

	public class FenveviaClientSplitLetterInfo : FenveviaClientLetterInfo
	{
		/// <summary>
		/// StartPage is the 1-based page in the source PDF where this range begins.
		/// </summary>
		public FenveviaClientSplitLetterInfo(string _sPdfFileName
			, string _sLetterName
			, int _StartPage
			, int _PageCt=0
			, FenveviaPaperInfo _PI=null)
			: base(_sPdfFileName, _sLetterName, _PageCt, _PI)
		{
			StartPage = _StartPage;
			m_bDetailsLoaded = true;
		}

		public int StartPage
		{
			get;
			protected set;
		}
		/// <summary>
		/// Copies Pages pages from StartPage into "&lt;source&gt;_split&lt;Name&gt;.pdf", for
		/// example letter.pdf_split000002.pdf. An existing file of that name is reused without
		/// copying. An unsupported-paper error is rethrown. Other errors are logged and give null.
		/// </summary>
		public FenveviaClientLetterInfo ExtractLetterInfo()
		{
			FenveviaTracer.Trace("()");
			PdfReader reader = null;
			iTextSharp.text.Document doc = null;
			PdfSmartCopy oCopy = null;

			FenveviaClientLetterInfo oRet = null;
			string sNewPdfFileName = base.PdfFileName + "_split" + this.Name + ".pdf";
			try
			{
				if (!File.Exists(sNewPdfFileName))
				{
					reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(base.PdfFileName, true);
					doc = new iTextSharp.text.Document();
					oCopy = new PdfSmartCopy(doc, new FileStream(sNewPdfFileName, FileMode.Create));
					doc.Open();
					for (int i = 0; i < base.Pages; i++)
					{
						oCopy.AddPage(oCopy.GetImportedPage(reader, StartPage + i));
					}
				}

				oRet = new FenveviaClientLetterInfo(sNewPdfFileName, base.Name, base.Pages, base.Paper);
			}
			catch (FenveviaUnsupportedPaperException ex)
			{ FenveviaTracer.Error(ex); throw; }
			catch (Exception ex) { FenveviaTracer.Error(ex); }
			finally
			{
				if (oCopy != null)
					oCopy.Close();
				if (doc != null)
					doc.Close();
				if (reader != null)
					reader.Close();
				// A copy that failed partway is not left for the next call to take as done.
				if ((oRet == null) && (oCopy != null))
					File.Delete(sNewPdfFileName);
			}

			FenveviaTracer.Trace("() - returns '{0}'", oRet != null ? oRet.Name : "null");
			return oRet;
		}
	}

	public class FenveviaInputBox
	{
		/// <summary>
		/// Two fields with no validation.
		/// </summary>
		public static DialogResult Show(string title, string promptText1, string promptText2
			, ref string value1
			, ref string value2)
		{
			return Show(title, promptText1, promptText2, ref value1, ref value2, null);
		}

		/// <summary>
		/// A null second prompt hides the second field, and the dummy absorbs its unused value.
		/// </summary>
		public static DialogResult Show(string title, string promptText1, ref string value1)
		{
			string sDummy = null;
			return Show(title, promptText1, null, ref value1, ref sDummy, null);
		}

		/// <summary>
		/// Lays the controls out top-down from iVert. With one field, the buttons sit at 68 and the
		/// client height is 108. A second field moves them to 116, giving a height of 156. Width is
		/// recomputed after the controls are added, so the auto-sized label's Right is known. It is
		/// the larger of 300 and that edge plus 10.
		/// </summary>
		public static DialogResult Show(string title, string promptText1, string promptText2
			, ref string value1
			, ref string value2
			, InputBoxValidation validation)
		{
			Form form = new Form();
			Label label = new Label();
			TextBox textBox = new TextBox();
			Label label2 = new Label();
			TextBox textBox2 = new TextBox();
			Button buttonOk = new Button();
			Button buttonCancel = new Button();

			form.Text = title;
			textBox.Text = value1;
			label.Text = promptText1;

			textBox2.Text = value2;
			label2.Text = promptText2;


			buttonOk.Text = Resources.InputBox_OK;
			buttonCancel.Text = Resources.InputBox_Cancel;
			buttonOk.DialogResult = DialogResult.OK;
			buttonCancel.DialogResult = DialogResult.Cancel;

			int iVert = 20;
			label.SetBounds(9, iVert, 372, 13);
			textBox.SetBounds(12, iVert += 16, 372, 20);
			if (promptText2 != null)
			{
				label2.SetBounds(9, iVert += 32, 372, 13);
				textBox2.SetBounds(12, iVert += 16, 372, 20);
			}

			buttonOk.SetBounds(228, iVert += 32, 75, 23);
			buttonCancel.SetBounds(309, iVert, 75, 23);

			label.AutoSize = true;
			label2.AutoSize = true;

			textBox.Anchor |= AnchorStyles.Right;
			textBox2.Anchor |= AnchorStyles.Right;

			buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			form.ClientSize = new Size(396, 40 + iVert);
			if (promptText2 != null) { form.Controls.AddRange(new Control[] { label, textBox, label2, textBox2, buttonOk, buttonCancel }); }
			else { form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel }); }
			form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterScreen;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.AcceptButton = buttonOk;
			form.CancelButton = buttonCancel;

			if (validation != null)
			{
				// Runs only when OK closes the form, and it checks the first field only. An empty
				// string means valid. Any other return, including null, cancels the close, shows
				// the message and refocuses the box.
				form.FormClosing += (object sender, FormClosingEventArgs e) =>
				{
					if (form.DialogResult == DialogResult.OK)
					{
						string error = validation(textBox.Text);
						if (e.Cancel = (error != ""))
						{
							MessageBox.Show(form, error, Resources.InputBox_Validation_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
							textBox.Focus();
						}
					}
				};
			}

			DialogResult dialogResult = form.ShowDialog();
			// The values are written back whatever button closed the dialog. The second value is
			// written only when a second prompt was given.
			value1 = textBox.Text;
			if (promptText2 != null)
			{
				value2 = textBox2.Text;
			}
			form.Dispose();
			return dialogResult;
		}
	}
	/// <summary>
	/// Blinks a control's background by alternating it on each timer tick, then restores the
	/// original colour.
	/// </summary>
	public class ControlFlasher
	{
		private Control m_Control;
		private int m_Count;
		private Timer m_Timer;
		private Color m_OriginalBackColour;
		private Color m_FlashColour;

		/// <summary>
		/// Counts colour changes, so it is twice the number of requested flashes.
		/// </summary>
		private int m_Flashes = 2;

		/// <summary>
		/// A null control starts no timer and does nothing. The flash colour shows at once,
		/// defaulting to coral. Example: 2 flashes give 4 ticks at 600 ms, about 2.4 s.
		/// </summary>
		public ControlFlasher(Control _ctrl, int _flashes = 2, Color? _colour = null)
		{
			if (_ctrl != null)
			{
				m_Control = _ctrl;
				m_OriginalBackColour = m_Control.BackColor;
				m_FlashColour = (_colour == null) ? Color.Coral : _colour.Value;
				m_Count = 0;
				m_Flashes = _flashes * 2;

				m_Control.BackColor = m_FlashColour;
				m_Timer = new Timer();
				m_Timer.Interval = 600;
				m_Timer.Tick += new EventHandler(Flash);
				m_Timer.Start();
			}
		}
		/// <summary>
		/// Even counts restore the original and odd counts show the flash. For 2 flashes, ticks 0
		/// to 3 give original, flash, original, flash. At count 4 the original is restored and the
		/// timer is stopped and disposed.
		/// </summary>
		protected void Flash(object o, EventArgs e)
		{
			m_Control.BackColor = (m_Count.IsOdd()) ? m_FlashColour : m_OriginalBackColour;
			m_Count++;

			if (m_Count >= m_Flashes)
			{
				m_Control.BackColor = m_OriginalBackColour;
				m_Timer.Stop();
				m_Timer.Dispose();
			}
		}
	}
}
