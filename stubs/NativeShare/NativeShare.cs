// Stand-in for the NativeShare plug-in: the share is printed and kept; no share sheet opens.
using System;

public class NativeShare
{
    public static NativeShare lastShared;
    public string filePath, title, subject, text;

    public NativeShare AddFile(string filePath)
    {
        this.filePath = filePath;
        return this;
    }

    public NativeShare SetTitle(string title)
    {
        this.title = title;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Console.WriteLine("[share] " + title + ": " + text + " (" + filePath + ")");
        lastShared = this;
    }
}
