/*
 * Splits text on '|' characters into two lists: each non-empty token starting with 'm' goes to
 * appUrls and any other token to imageUrls. Empty tokens are skipped, and text after the last '|'
 * is dropped.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StringUtil : MonoBehaviour
{
    public class MyTwoList
    {
        public List<string> appUrls = new List<string>();
        public List<string> imageUrls = new List<string>();
    }

    public MyTwoList SplitString(string text)
    {
        MyTwoList ml = new MyTwoList();

        char[] charSplit = text.ToCharArray();
        string tmpString = string.Empty;

        for (int i = 0; i < charSplit.Length; i++)
        {
            if (charSplit[i].ToString() != "|")
            {
                tmpString += charSplit[i].ToString();
                continue;
            }

            // เช็คความยาว stirng
            if (tmpString.Length != 0)
            {
                // For example, "mA|img1||tail" yields appUrls [mA] and imageUrls [img1], and tail
                // is discarded.
                if (tmpString.Substring(0, 1).Equals("m"))
                {
                    ml.appUrls.Add(tmpString);
                }
                else
                {
                    ml.imageUrls.Add(tmpString);
                }
                tmpString = string.Empty;

            }
        }
        return ml;
    }
}
