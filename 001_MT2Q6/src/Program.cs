using System;

namespace MT2Q6
{
  class Assembler
  {
    /// <summary>
    /// Static: all Assembler instances share this string; null at start is fine, since
    /// concatenating null adds nothing.
    /// </summary>
    static string shared = null;
    public Assembler Append(object obj)
    {
      // Returns this so calls chain; a null obj throws here.
      shared += obj.ToString();
      return this;
    }
    public string getShared()
    {
      return shared;
    }
  }
  class program
  {
    void show()
    {
      // New instance, yet it prints the text appended in Main because the field is static.
      Assembler assm = new Assembler();
      Console.Write("\n  {0}\n\n", assm.getShared());
    }

    static void Main(string[] args)
    {
      Console.Write("\n  MT2Q6 - String Assembler");
      Console.Write("\n ==========================\n");
      Assembler assm = new Assembler();
      assm.Append(3).Append(", ").Append(4.333);
      assm.Append(", a message").Append(", ");
      assm.Append(new System.Collections.Hashtable());
      program pgm = new program();
      pgm.show();
    }
  }
}
