/*
 * Holds the application parameters that CsvFile reads, as a map from each row's trimmed name to
 * its trimmed value.
 */
using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// The application parameters, "appparam": rows of name, value.
	/// </summary>
	public class CsvAppParam : CsvFile
	{
		private Dictionary<string, string> m_params = new Dictionary<string, string>();

		public CsvAppParam() : base(Constants.FILE_APP_PARAM)
		{
		}

		public override bool isEmpty
		{
			get { return m_params.Count == 0; }
		}

		protected override void Clear()
		{
			m_params.Clear();
		}

		protected override void AddRow(string[] columns)
		{
			// A name given twice keeps the value of its later row.
			m_params[columns[0].Trim()] = columns[1].Trim();
		}
	}
}
