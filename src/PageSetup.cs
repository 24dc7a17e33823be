/*
 * Loads and saves per-line character spacing and font size for a page in the page_settings table.
 * PageSetup keeps one static connection and one static SqlDataAdapter whose SelectCommand is
 * reused for every statement. Each call therefore rewrites that command's text and parameters
 * before running it, and all PageSetup instances share this state. The connection string is read
 * from UserSettings once, when the static fields are initialized.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace Quran
{
    /// <summary>
    /// Serializable type with a public parameterless constructor and settable properties,
    /// describing one line's number, spacing and font size.
    /// </summary>
    [Serializable()]
    public class lineSetting
    {
        public lineSetting()
        {
        }
        public lineSetting(int lineNumber, float charachterSpacing, int fontSize)
        {
            this.charachterSpacing = charachterSpacing;
            this.fontSize = fontSize;
            this.lineNumber = lineNumber;
        }

        private float _charachterSpacing;
        public float charachterSpacing
        {
            get { return this._charachterSpacing; }
            set { this._charachterSpacing = value; }
        }
        private int _fontSize;
        public int fontSize
        {
            get { return this._fontSize; }
            set { this._fontSize = value; }
        }
        private int _lineNumber;
        public int lineNumber
        {
            get { return this._lineNumber; }
            set { this._lineNumber = value; }
        }
    }
    public class PageSetup
    {
        private static string connectionString = UserSettings.Default.DefaultDbConnectionString;
        private static SqlConnection sqlCnn=new SqlConnection(connectionString);
        public static SqlDataAdapter sda = new SqlDataAdapter("", sqlCnn);
        public List<lineSetting> getPageSettings(int pageNumber)
        {
            List<lineSetting> result = new List<lineSetting>();
            sda.SelectCommand.CommandText = "select * from page_settings where pageNumber=@pageNumber order by lineNumber";
            sda.SelectCommand.Parameters.Clear();
            sda.SelectCommand.Parameters.AddWithValue("@pageNumber", pageNumber);
            sqlCnn.Open();
            try
            {
                SqlDataReader dr= sda.SelectCommand.ExecuteReader();
                while (dr.Read())
                {
                    // Columns are read by position: 1 is the line number, 2 the spacing and 3 the
                    // font size, each parsed from its string form, and column 0 is skipped. A
                    // DBNull column becomes an empty string, so parsing it throws FormatException.
                    result.Add(new lineSetting(int.Parse(dr[1].ToString()), float.Parse(dr[2].ToString()), int.Parse(dr[3].ToString())));
                }
            }
            finally
            {
                sqlCnn.Close();
            }
            return result;
        }
        public void setPageSettings(int pageNumber, List<lineSetting> lineSettings)
        {
            // The connection stays open for the whole loop and is closed in finally, so if one
            // statement fails, the lines before it have already been written.
            sqlCnn.Open();
            try
            {
                foreach (lineSetting ls in lineSettings)
                {
                    sda.SelectCommand.CommandText = "update page_settings set characterSpacing=@characterSpacing, fontSize=@fontSize where pageNumber=@pageNumber and lineNumber=@lineNumber";
                    sda.SelectCommand.Parameters.Clear();
                    sda.SelectCommand.Parameters.AddWithValue("@characterSpacing", ls.charachterSpacing);
                    sda.SelectCommand.Parameters.AddWithValue("@fontSize", ls.fontSize);
                    sda.SelectCommand.Parameters.AddWithValue("@pageNumber", pageNumber);
                    sda.SelectCommand.Parameters.AddWithValue("@lineNumber", ls.lineNumber);
                    if (sda.SelectCommand.ExecuteNonQuery() == 0)
                    {
                        sda.SelectCommand.CommandText = "insert into page_settings values (@pageNumber,@lineNumber,@characterSpacing,@fontSize)";
                        sda.SelectCommand.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                sqlCnn.Close();
            }
        }
    }
}
