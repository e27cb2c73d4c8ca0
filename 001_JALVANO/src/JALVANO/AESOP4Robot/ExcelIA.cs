namespace JALVANO.AESOP4Robot
{
	using System;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Threading;
	using Excel = Microsoft.Office.Interop.Excel;

	using JALVANO.AESOP4Robot.Resources;

	/// <summary>
	/// Description résumée de Excel.
	/// </summary>
	[ComVisible (false)]
	public class ExcelIA 
	{
		/// <summary>
		/// Holds the cursor seen before the wait cursor so RestoreCursor can put it back.
		/// </summary>
		protected static Excel.XlMousePointer m_Cursor;
		/// <summary>
		/// Active la cellule pointée et retourne la cellule précedemment active
		/// </summary>
		/// <param name="cell"></param>
		/// <returns>cellule précédente</returns>
		public static Excel.Range SetActiveCell(Excel.Range cell)
		{
			CultureInfo o = Thread.CurrentThread.CurrentCulture; 
			try
			{
				// Excel calls run under en-US so values and formulas are not parsed in the user
				// locale; the culture is put back before returning, also after a failure.
				if(Thread.CurrentThread.CurrentCulture.LCID != new CultureInfo("en-US").LCID)
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");				
				Excel.Range t = JALVANO4Robot.Excel.ActiveCell;
				
				cell.Select();

				Thread.CurrentThread.CurrentCulture = o;
				return t;
			}
			catch(Exception)
			{
				// Any failure returns null, with the caller's culture back.
				Thread.CurrentThread.CurrentCulture = o;
				return null;
			}
		}

		/// <summary>
		/// Retourne la cellule active
		/// </summary>
		/// <returns></returns>
		public static Excel.Range GetActiveCell()
		{
			CultureInfo o = Thread.CurrentThread.CurrentCulture; 
			try
			{
				if(Thread.CurrentThread.CurrentCulture.LCID != new CultureInfo("en-US").LCID)
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");					
				Excel.Range t = JALVANO4Robot.Excel.ActiveCell;
				
				Thread.CurrentThread.CurrentCulture = o;
				return t;
			}
			catch(Exception)
			{
				Thread.CurrentThread.CurrentCulture = o;
				return null;
			}
		}
		
		private static bool CheckRangeProtection()
		{
			Excel.Worksheet ws = (Excel.Worksheet)JALVANO4Robot.Excel.ActiveSheet;
			Excel.Range t = JALVANO4Robot.Excel.ActiveCell;

			// Only a locked cell of a protected sheet refuses the write.
			object objProtected = ws.GetType().InvokeMember("ProtectContents", BindingFlags.GetProperty, null, ws, null);
			object objLocked = t.GetType().InvokeMember("Locked", BindingFlags.GetProperty, null, t, null);

			if((bool)objProtected && (bool)objLocked) return false;

			return true;			
		}

		/// <summary>
		/// Ecrit dans la cellule reperée en parametre la valeur passée en parametre
		/// </summary>
		/// <param name="str">Valeur</param>
		/// <param name="cell">Cellule</param>
		public static void WriteCell(string str, Excel.Range cell)
		{
			CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

				// A protected sheet shows a message and writes nothing, after restoring the
				// caller's culture.
				if(!CheckRangeProtection())
				{
					Thread.CurrentThread.CurrentCulture = oldCulture;
					MessageBox.Show(JALVANO.AESOP4Robot.Resources.Strings.Texts.strProtectedCellTemp);
					return;
				}


				// The value is always prefixed with "=", so str must be a formula body, e.g.
				// "A1+2" becomes "=A1+2".
				cell.Value2 = "=" + str;

				Thread.CurrentThread.CurrentCulture = oldCulture;
			}
			catch(Exception e)
			{
				// A refused write is shown as the protected sheet is, with the caller's culture back.
				Thread.CurrentThread.CurrentCulture = oldCulture;
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Ecrit dans la cellule Active la valeur passée en paramètre
		/// </summary>
		/// <param name="str">Valeur</param>
		public static void WriteActiveCell(string str)
		{
			CultureInfo o = Thread.CurrentThread.CurrentCulture; 
			try
			{
				if(Thread.CurrentThread.CurrentCulture.LCID != new CultureInfo("en-US").LCID)
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Excel.Range t = JALVANO4Robot.Excel.ActiveCell;

				if(!CheckRangeProtection())
				{
					Thread.CurrentThread.CurrentCulture = o;
					MessageBox.Show(JALVANO.AESOP4Robot.Resources.Strings.Texts.strProtectedCellTemp);
					return;
				}
				
				t.Value2 = "=" + str;

				Thread.CurrentThread.CurrentCulture = o;
			}
			catch(Exception e)
			{
				Thread.CurrentThread.CurrentCulture = o;
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Fixe le curseur de sourie a l'etat WaitCursor
		/// </summary>
		public static void SetWaitCursor()
		{
			CultureInfo o = Thread.CurrentThread.CurrentCulture; 
			try
			{
				if(Thread.CurrentThread.CurrentCulture.LCID != new CultureInfo("en-US").LCID)
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Excel.XlMousePointer o2 = JALVANO4Robot.Excel.Cursor;
				// Saving only a non-wait cursor means a second SetWaitCursor does not overwrite
				// the cursor to restore.
				if(o2 != Excel.XlMousePointer.xlWait)
					m_Cursor = o2;
				JALVANO4Robot.Excel.Cursor = Excel.XlMousePointer.xlWait;
				Thread.CurrentThread.CurrentCulture = o;
			}
			catch(Exception)
			{
				Thread.CurrentThread.CurrentCulture = o;
			}
		}

		/// <summary>
		/// Restore le curseur de la sourie à l'état précédent
		/// </summary>
		public static void RestoreCursor()
		{
			CultureInfo o = Thread.CurrentThread.CurrentCulture; 
			try
			{
				if(Thread.CurrentThread.CurrentCulture.LCID != new CultureInfo("en-US").LCID)
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				// Before any SetWaitCursor this restores the field's default value.
				JALVANO4Robot.Excel.Cursor = m_Cursor;
				Thread.CurrentThread.CurrentCulture = o;
			}
			catch(Exception)
			{
				Thread.CurrentThread.CurrentCulture = o;
			}
		}

		/// <summary>
		/// Lit la valeur de la cellule active
		/// </summary>
		/// <returns>La valeur</returns>
		public static string ReadActiveCell()
		{
			string val="";

			CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;	
			try
			{
				if(Thread.CurrentThread.CurrentCulture.LCID != new CultureInfo("en-US").LCID)
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Excel.Range t = JALVANO4Robot.Excel.ActiveCell;
				// Returns the formula text, not the computed value; an empty cell gives an empty
				// string.
				object tmp = t.Formula;
				if(tmp != null)
					val = (string)tmp;
				Thread.CurrentThread.CurrentCulture = oldCulture;
			}
			catch(Exception)
			{
				Thread.CurrentThread.CurrentCulture = oldCulture;
			}
			return val;
		}

		public static void ReSet()
		{
			Excel.Worksheet ws = (Excel.Worksheet)JALVANO4Robot.Excel.ActiveSheet;
			Excel.Range r = ws.UsedRange;			//used range of the active sheet
           
			
			//identify the cells with formula that contains "ROS_"  
          Excel.Range foundCell = (Excel.Range)r.GetType().InvokeMember("Find", BindingFlags.InvokeMethod, null, r, 
				new object[]{"ROS_", Type.Missing, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart });
			Excel.Range firstCell = foundCell;

           //go through all of the cells with ROS_
			while(foundCell != null)
			{
				string formula = (string)foundCell.Formula;
				// Writing the same formula back forces Excel to recalculate the cell.
				foundCell.Formula = formula;	//ser the formula of the active cell to force the refresh
				foundCell = r.FindNext(foundCell);
				//the FindNext function will circle back to the first cell after reaching the las cell. exit while loop if we hit the first cell again
				if((foundCell.Column == firstCell.Column) && (foundCell.Row ==firstCell.Row))
					foundCell = null;
			} 
		}

	}
}
