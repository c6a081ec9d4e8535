/////////////////////////////////////////////////////////////
// LOGGER SERVICE                           
// MT1Q2.cs - Background logging service (MT1 Q2)      
// Description: A simple logging service that puts message strings in a log file 
// Language   : C# - .NET 4.5
//

using System.Xml;
using System.Threading;

namespace MT1Q2.cs{
	public class Log{
		private string msg;
		private Thread child;
		private static readonly object fileLock = new object();
		/*
		 * This method waits for the previous thread, captures the message to the private variable, then starts a thread with a new ThreadStart delegate that runs ThreadProc.
		 */
		public void doLog(string logMsg){
			// msg is a single field shared with the worker thread, so the previous thread must
			// have written its entry before msg is set again.
			if(child != null)
				child.Join();
			msg = logMsg;
			child = new Thread(new ThreadStart(ThreadProc));
			child.Start();
		}
		/*
		 * Thread function. This function creates the document object and loads the log file into the memory of the created XML document object; if loading fails it clears the document
		 * and creates a log root. It then takes the msg that was saved by doLog and puts it into an XML element and sets the element's inner text to the msg. It then saves it to the file.
		 * Every Log shares the file, so the load and save hold a lock against other logging threads.
		 */
		private void ThreadProc(){
			lock(fileLock){
				XmlDocument log = new XmlDocument();
				// With no resolver, external DTDs and entities in the log file are not fetched.
				log.XmlResolver = null;
				XmlElement logRoot = null;

				try{
					// Any failure here, missing file or malformed XML, falls to the catch, which
					// replaces the whole file content with a fresh logRoot holding only this entry.
					log.Load("logFile");
					logRoot = log.SelectSingleNode("logRoot") as XmlElement;
				}catch{
					log.RemoveAll();
					logRoot = log.CreateElement("logRoot");
					log.AppendChild(logRoot);
				}

				XmlElement logEntry = log.CreateElement("logEntry");
				logEntry.InnerText = msg;
				logRoot.AppendChild(logEntry);

				log.Save("logFile");
			}
		}
		public void wait(){
			// Joining the most recent thread is enough, as each doLog joins the one before it.
			child.Join();
		}
	}
}

namespace MT1Q2.cs {
	
	using System;
	
	class MT1Q2 {
		/*
	 	* main method, testing the logger
	 	*/
		static void Main(string[] args) {
			Console.Write("\n  MT1Q2.cs - Logging Facility");
			Console.Write("\n =============================\n");
			
			Log log = new Log();
			log.doLog("some logged message");
			log.wait();

			XmlDocument result = new XmlDocument();
                        result.XmlResolver = null;
                        result.Load("logFile");
			XmlTextWriter output = new XmlTextWriter(Console.Out);
                        output.Formatting = Formatting.Indented;
                        result.WriteTo(output);
		}
	}
}
