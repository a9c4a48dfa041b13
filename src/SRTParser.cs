/*
 * Parses an SRT subtitle text asset into a list of timed blocks and finds the block to show at a
 * given time. Load walks the lines with a three-state machine: an integer line starts a block, a
 * "from --> to" line gives its times in seconds, and text lines collect until a blank line or the
 * end of the file closes the block. GetForTime scans the blocks in order, so it relies on them
 * being sorted by time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SRTParser
{

    private enum eReadState
    {
        Index, Time, Text
    }

    private List<SubtitleBlock> _subtitles;

    public SRTParser(string textAssetResourcePath)
    {
        TextAsset ta = Resources.Load<TextAsset>(textAssetResourcePath);
        Load(ta);
    }

    public SRTParser(TextAsset textAsset)
    {
        Load(textAsset);
    }

    private void Load(TextAsset textAsset)
    {
        // On a missing asset, logs an error and returns before _subtitles is created.
        if (textAsset == null)
        {
            Debug.LogError("Subtitle file is null");
            return;
        }

        string[] arr = textAsset.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        var readState = eReadState.Index;

        _subtitles = new List<SubtitleBlock>();
        int ind = 0;
        double from = 0.0;
        double to = 0.0;
        string text = "";
        for (int i = 0; i < arr.Length; ++i)
        {
            var curr = arr[i];

            switch (readState)
            {
                case eReadState.Index:
                    int readInt;
                    // Lines that are not integers are skipped here, so extra blank lines between
                    // blocks are ignored.
                    if (int.TryParse(curr, out readInt))
                    {
                        ind = readInt;
                        readState = eReadState.Time;
                    }
                    break;

                case eReadState.Time:
                    // SRT puts a comma before the milliseconds; changing it to a period lets
                    // TimeSpan.TryParse read e.g. 00:01:02,500 as 62.5 seconds.
                    curr = curr.Replace(',', '.');
                    string[] fromTo = curr.Split(new[] { "-->" }, StringSplitOptions.RemoveEmptyEntries);
                    if (fromTo.Length == 2)
                    {
                        TimeSpan timeSpanFrom, timeSpanTo;
                        if (TimeSpan.TryParse(fromTo[0], out timeSpanFrom) && TimeSpan.TryParse(fromTo[1], out timeSpanTo))
                        {
                            from = timeSpanFrom.TotalSeconds;
                            to = timeSpanTo.TotalSeconds;
                            readState = eReadState.Text;
                        }
                    }
                    break;

                case eReadState.Text:
                    // Each text line, including the blank one that closes the block, is added with
                    // a newline, so Text ends with extra line breaks.
                    text += curr + "\n";
                    if (string.IsNullOrEmpty(curr) || i == arr.Length - 1)
                    {
                        _subtitles.Add(new SubtitleBlock(ind, from, to, text));
                        text = string.Empty;
                        readState = eReadState.Index;
                    }
                    break;
            }
        }
    }

    public SubtitleBlock GetForTime(double time)
    {
        for (int i = 0; i < _subtitles.Count; ++i)
        {
            SubtitleBlock st = _subtitles[i];
            // The first block that ends at or after time is the candidate; if it starts later,
            // time falls in a gap and Blank is returned. Example: with blocks at 1–3 s and 5–7 s,
            // time 4 gives Blank, time 6 gives the second block and time 8 gives null, meaning
            // past the last block.
            if (time <= st.To)
            {
                if (st.From > time)
                {
                    return SubtitleBlock.Blank;
                }

                return st;
            }
        }

        return null;

    }

}

public class SubtitleBlock
{
    private static SubtitleBlock _blank;

    public static SubtitleBlock Blank
    {
        get
        {
            // Created once on first use and then shared, so every call returns the same object.
            return _blank ?? (_blank = new SubtitleBlock(0, 0, 0, string.Empty));
        }
    }

    public int Index { get; private set; }
    public double Length { get; private set; }
    public double From { get; private set; }
    public double To { get; private set; }
    public string Text { get; private set; }

    public SubtitleBlock(int index, double from, double to, string text)
    {
        Index = index;
        From = from;
        To = to;
        Length = to - from;
        Text = text;
    }

}
