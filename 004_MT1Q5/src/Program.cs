using System;

namespace MT1Q5 {
  class Program {
    /*------------------------------------------------------
     * 1) construct a C-Buffer with space for 8 doubles
     * 2) append 0.5 to 9.5
     * 3) show values in descending order
     */
    static void Main(string[] args) {
      Console.Write("\n  MT1Q5b - Efficient Circular Buffer");
      Console.Write("\n ====================================\n");

      try {
        // create indexable circular buffer w/ capacity for 8 doubles
        CBuff<double> cbuff = new CBuff<double>(8);  
        //add 10 elements to the buffer, while storing just 8 (circular nature)
        for (int i = 0; i < 10; i++)  
          cbuff.Append(i + 0.5);
        //use the built-in indexer to show buffer's elements in reverse order
        cbuff.show();
      } catch (Exception e) {
        // Only a non-positive size throws here, so this prints the constructor's message.
        Console.Write("\n\n  {0}", e.Message);
      }
      Console.Write("\n\n");
    }
  }
}
