using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;

namespace RalsaTec
{
    public class SessionList
    {
        /// <summary>
        /// Shared by all request threads; the synchronized wrapper guards single calls, and the
        /// sweeper locks SyncRoot for its read-then-act sequence.
        /// </summary>
        public static Hashtable hsTable = Hashtable.Synchronized(new Hashtable());



        public SessionList()
        {
            // Every construction starts another endless, non-background sweeper thread.
            Thread thread = new Thread(new ThreadStart(sessionManage));
            thread.Start();
        }

        private void sessionManage()
        {
            while (true)
            {
                // Holding SyncRoot keeps request threads from adding or removing sessions
                // while the keys are counted, copied and read.
                lock (hsTable.SyncRoot)
                {
                    int size = hsTable.Count;
                    if (size > 0)
                    {
                        string[] tmpArr = new string[size];
                        // Keys are copied first so entries can be removed while looping.
                        hsTable.Keys.CopyTo(tmpArr, 0);

                        for (int i = 0; i < size; i++)
                        {
                            string tmpkey = tmpArr[i];
                            UserInfo model = (UserInfo)hsTable[tmpkey];
                            TimeSpan nowTime = new TimeSpan(DateTime.Now.Ticks);
                            TimeSpan loginTime = new TimeSpan(DateTime.Parse(model.LastLoginDate).Ticks);
                            TimeSpan elapsed = nowTime.Subtract(loginTime).Duration();
                            if (elapsed.TotalMinutes >= 20)
                            {
                                hsTable.Remove(tmpkey);
                            }
                        }
                    }
                }
                System.Threading.Thread.Sleep(1000);
            }
        }
    }
}
