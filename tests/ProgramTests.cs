/*
 * xUnit tests that run several programs' entry points with console output captured and check the
 * printed text, and that also drive the logger and both circular buffer types directly. The two
 * extern aliases let the tests name the same namespace MT1Q5 and type CBuff from two separate
 * assemblies. Logger tests run inside a temporary current directory and read the relative
 * "logFile".
 */
extern alias MT1Q5;
extern alias MT1Q5b;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using MT1Q2.cs;
using Xunit;

// Console output and the current directory are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests
{
  static string capture(Action action)
  {
    TextWriter console = Console.Out;
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    // The finally block restores Console.Out even when the action throws, so later tests do not
    // keep writing into a discarded writer.
    try { action(); }
    finally { Console.SetOut(console); }
    return output.ToString();
  }

  static string runMain(Assembly program)
  {
    // Main is invoked with one argument, an empty string array, and any exception it throws
    // reaches the caller wrapped in TargetInvocationException.
    return capture(() => program.EntryPoint.Invoke(null, new object[] { new string[0] }));
  }

  // Runs the logger in a fresh directory of its own, since it writes a relative logFile.
  static void inEmptyDirectory(Action action)
  {
    string previous = Directory.GetCurrentDirectory();
    // A random name under the temp path gives each test its own empty directory.
    string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    Directory.CreateDirectory(dir);
    Directory.SetCurrentDirectory(dir);
    // The previous directory is restored before the recursive delete, which also removes the
    // logFile.
    try { action(); }
    finally { Directory.SetCurrentDirectory(previous); Directory.Delete(dir, true); }
  }

  static string logFileXml()
  {
    XmlDocument doc = new XmlDocument();
    doc.Load("logFile");
    return doc.OuterXml;
  }

  [Fact]
  public void StringAssemblerPrintsTheSharedString()
  {
    string output = runMain(Assembly.Load("MT2Q6"));
    // The leading and trailing newlines make the match cover a whole printed line.
    Assert.Contains("\n  3, 4.333, a message, System.Collections.Hashtable\n", output);
  }

  [Fact]
  public void CircularBufferPrintsTheNewestEightNewestFirst()
  {
    string output = runMain(typeof(MT1Q5::MT1Q5.CBuff<>).Assembly);
    Assert.Contains("\n9.5 8.5 7.5 6.5 5.5 4.5 3.5 2.5 \n", output);
  }

  [Fact]
  public void EfficientCircularBufferPrintsTheNewestEightNewestFirst()
  {
    string output = runMain(typeof(MT1Q5b::MT1Q5.CBuff<>).Assembly);
    Assert.Contains("\n9.5 8.5 7.5 6.5 5.5 4.5 3.5 2.5 \n", output);
  }

  [Fact]
  public void LoggerCreatesLogFileAndPrintsIt()
  {
    inEmptyDirectory(() =>
    {
      string output = runMain(typeof(Log).Assembly);
      Assert.Equal("<logRoot><logEntry>some logged message</logEntry></logRoot>", logFileXml());
      Assert.Contains("<logEntry>some logged message</logEntry>", output);
    });
  }

  [Fact]
  public void LoggerAppendsToAnExistingLogFile()
  {
    inEmptyDirectory(() =>
    {
      Log log = new Log();
      log.doLog("first");
      // Waiting after each call lets the second call find the file the first one wrote.
      log.wait();
      log.doLog("second");
      log.wait();
      Assert.Equal("<logRoot><logEntry>first</logEntry><logEntry>second</logEntry></logRoot>", logFileXml());
    });
  }

  [Fact]
  public void LoggerKeepsEveryEntryOfQuickSuccessiveCalls()
  {
    inEmptyDirectory(() =>
    {
      Log log = new Log();
      Log other = new Log();
      log.doLog("first");
      log.doLog("second");
      other.doLog("other");
      log.wait();
      other.wait();
      XmlDocument doc = new XmlDocument();
      doc.Load("logFile");
      List<string> entries = new List<string>();
      foreach (XmlNode entry in doc.SelectNodes("/logRoot/logEntry"))
        entries.Add(entry.InnerText);
      // The order of "other" among the entries is not fixed, so it is removed by value, and Remove
      // returns false if it is missing. The remaining entries must keep call order.
      Assert.True(entries.Remove("other"));
      Assert.Equal(new[] { "first", "second" }, entries);
    });
  }

  [Fact]
  public void PartlyFilledBuffersHoldOnlyTheAppendedItemsNewestFirst()
  {
    MT1Q5::MT1Q5.CBuff<double> buffer = new MT1Q5::MT1Q5.CBuff<double>(8);
    MT1Q5b::MT1Q5.CBuff<double> efficient = new MT1Q5b::MT1Q5.CBuff<double>(8);
    // Three appends into a size-8 buffer: 0.5, 1.5, 2.5. show prints them newest first, each
    // followed by a space, and index 2 is the oldest, 0.5.
    for (int i = 0; i < 3; ++i)
    {
      buffer.Append(i + 0.5);
      efficient.Append(i + 0.5);
    }
    Assert.Equal("2.5 1.5 0.5 ", capture(buffer.show));
    Assert.Equal("2.5 1.5 0.5 ", capture(efficient.show));
    Assert.Equal(0.5, buffer[2]);
    Assert.Equal(0.5, efficient[2]);
  }

  [Fact]
  public void EfficientBufferRefusesANonPositiveSize()
  {
    // Assert.Throws matches only the exact type Exception, not a subclass.
    Exception e = Assert.Throws<Exception>(() => new MT1Q5b::MT1Q5.CBuff<double>(0));
    Assert.Equal("Size of Circular Buffer must be positive", e.Message);
  }
}
