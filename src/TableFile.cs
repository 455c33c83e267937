/*
 * Parses tab-separated text into rows of cells and keeps them in one list that grows across calls.
 */
using System.Collections.Generic;

public class TableFile
{
    private string mName;
    private List<string[]> mLstInfo;
    public TableFile(string name)
    {
        mName = name;
        mLstInfo = new List<string[]>();
    }
    public List<string[]> AnalyzeString(string txt)
    {
        // Every carriage return and every space is removed, so a cell "a b" becomes "ab"; blank
        // lines are skipped below.
        string[] txts = txt.Replace("\r", string.Empty).Replace(" ", string.Empty).Split('\n');
        foreach(string str in txts) //对于数组
        {
            if (str.Length == 0)
                continue;
            
            string[] line = str.Split('\t');
            if (line == null || line.Length == 0)
            {
                Debuger.LogError("Table "+mName+"is error! ");
                continue;
            }
            else
            {
                mLstInfo.Add(line);
            }
        }
        // Returns the shared list, so a second call returns the rows of both texts.
        return mLstInfo;
    }
}
