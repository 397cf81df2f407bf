/*
 * Split drops every segment enclosed between a start and an end character and returns the pieces
 * of text outside those segments. Count counts how many times a character occurs.
 */
using System.Collections.Generic;
using System;
using System.Text;

public class StringUtlis {

    /// <summary>
    /// Example: "a(b)c(d)e" with '(' and ')' gives "a", "c" and "e". After each segment is cut, the
    /// search starts again on the text that remains.
    /// </summary>
    public static string[] Split(string str, char start, char end)
    {
        List<string> l = new List<string>();
        StringBuilder tempStr = new StringBuilder(str);
        int start_index = tempStr.ToString().IndexOf(start);
        int end_index = tempStr.ToString().IndexOf(end);

        //出现错误格式的截取
        if (end_index < start_index)
        {
            for (int i = end_index + 1; i < str.Length; i++)
            {
                if (str[i] == end)
                {
                    end_index = i;
                    break;
                }
            }
        }

        // The loop runs while a start comes before its end. If either character is missing,
        // IndexOf returns -1 and the loop stops.
        while (start_index >= 0 && start_index < end_index && end_index < tempStr.Length)
        {
            // A segment at the very beginning is dropped without adding an empty piece.
            if (start_index == 0)
            {
                tempStr = new StringBuilder(tempStr.ToString(), end_index + 1, tempStr.Length - end_index - 1, tempStr.Length - end_index - 1);
            }
            else
            {
                StringBuilder lStr = new StringBuilder(tempStr.ToString(), 0, start_index, start_index);
                string ll = lStr.ToString();
                l.Add(ll);
                tempStr = new StringBuilder(tempStr.ToString(), end_index + 1, tempStr.Length - end_index - 1, tempStr.Length - end_index - 1);
            }

            //重置索引
            start_index = tempStr.ToString().IndexOf(start);
            end_index = tempStr.ToString().IndexOf(end);

            //出现错误格式的截取
            if (end_index < start_index)
            {
                for (int i = end_index + 1; i < tempStr.Length; i++)
                {
                    if (tempStr[i] == end)
                    {
                        end_index = i;
                        break;
                    }
                }
            }
        }
        // The text after the last segment is kept unless it is empty. So input with no segments
        // comes back as one element, and an empty string gives an empty array.
        if (!string.IsNullOrEmpty(tempStr.ToString()))
        {
            l.Add(tempStr.ToString());
        }

        return l.ToArray();
    }

    public static int Count(string str, char c)
    {
        int nCount = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == c)
            {
                ++nCount;
            }
        }
        return nCount;
    }
}
