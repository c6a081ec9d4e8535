#define TEST1

//  MT1Q5: Circular Buffer
//  - Add constructor to CBuff Class, indexer that takes Back approach, and show function to display contents

using System;
using System.Collections.Generic;

namespace MT1Q5
{
  public class CBuff<T>
  {
    public int numElem { get; set; }  // public property implemented with private field
    private List<T> list = new List<T>();

    public CBuff(int N) { numElem = N; }
    public void Append(T t)
    {
      list.Add(t);
      if (list.Count > numElem) list.RemoveAt(0);
    }
    // Back Approach
    public T this[int n] { get { return list[(list.Count - n) - 1]; } }

    public void show()
    {
      for(int i = 0; i < numElem && i != list.Count; ++i)
      {
        Console.Write("{0} ", this[i]);
      }
      return;
    }
  }

  class Program
  {
#if (TEST1)
    static void Main(string[] args)
    {
      
      Console.Write("\n  MT1Q5 - Circular Buffer");
      Console.Write("\n =========================\n");

      CBuff<double> dblCb = new CBuff<double>(8);
      for(int i = 0; i < 10; ++i)
        dblCb.Append(i + 0.5);
      
      dblCb.show();

      Console.Write("\n\n");
    }
#endif
  }
}
