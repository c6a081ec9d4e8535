namespace MT1Q5 {
  using System;
  using System.Collections.Generic;
  public class CBuff<T>
  {
    public int numElem { get; set; }  // Num Elements in buffer

    List<T> list = new List<T>();  // CBuff - list contains the buffer elements
    /// <summary>
    /// Never wrapped, so it counts every append minus one; slots are found by taking it modulo
    /// numElem.
    /// </summary>
    int latestElemIndex = -1;  // Records position of latest element appended
    /*------------------------------------------------------
     * Constructor requires buffer of size N
     */
    public CBuff(int N)
    {
      if (N <= 0) throw new Exception("Size of Circular Buffer must be positive");
      numElem = N;
    }

    /*------------------------------------------------------
     * Append inserts t to end of buffer, so that's where the 
     * newest element will be.
     * insert at end until the buffer is full - once full, we overwrite
     */
    public void Append(T t)
    {
      if (list.Count < numElem) {  // list is not full
        list.Add(t);  // add to back of list
        latestElemIndex++;
      } else {
        // if list.count = numElem, we're at capacity. To replace, increment latestElemIndex and
        // mod by max number of elements i.e. numElem to get the new index. 
        list[++latestElemIndex % numElem] = t;
      }
    }
    /*-------------------------------------------------------
     * Indexer - to get the elements from the buffer
     * since elements are added, we're starting with offset at latestElemIndex.
     * example: n = 0, returns latestElemIndex
     * example: n = 1, returns the element appended just before it.
     * When we reach beyond the indices, we mod because then it means
     * we're going around the list in saw tooth 
     */
    public T this[int n]
    {
      get
      {
        // With capacity 8 after ten appends latestElemIndex is 9, so n = 0 reads slot 1 (9.5), n =
        // 1 reads slot 0 (8.5), and n = 2 reads slot 7 (7.5).
        return list[(latestElemIndex - n) % numElem];
      }
    }
    /*---------------------------------------------
     * prints out the stored values, so that you can compare with 
     * descending order in the Main function
     */
    public void show()
    {
      // Stops at list.Count, so before the buffer fills, n never exceeds latestElemIndex.
      for (int i = 0; i < list.Count; i++)
        Console.Write("{0} ", this[i]);
    }
  }
}
