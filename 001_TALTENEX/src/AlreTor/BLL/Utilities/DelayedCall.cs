/*
 * Runs a callback once after a delay on a thread-pool task, checking an abort flag just before the
 * call.
 */
using System;
using System.Threading.Tasks;

namespace AlreTor.BLL.Utilities
{
    public class DelayedCall
    {
        Action callback; 
        readonly int delayMS;

        bool aborted;
        public bool IsAborted
        {
            get
            {
                return aborted;
            }
        }
        
        public DelayedCall(int delayMS, Action callback)
        {
            this.delayMS = delayMS;
            this.callback = callback;
        }

        public void Execute_()
        {
            Task t = null;

            // The task waits on itself, and it cannot complete while it is running, so Wait simply
            // times out after delayMS. Execute_ ignores Abort.
            t = new Task(()=>
                    {
                        t.Wait(delayMS);
                        callback.Invoke();
                        callback = null;
                    });

            t.Start();
        }

        public void Execute()
        {
            Task t = null;

            t = new Task(()=>
                    {
                        t.Wait(delayMS);
                        if(!aborted){
                            callback.Invoke();
                        }
                        // The callback is cleared here, so a second Execute on the same instance
                        // finds no callback. An Abort made after the wait has ended has no effect.
                        callback = null;
                    });

            t.Start();
        }

        public void Abort()
        {
            aborted = true;
        }
    }
}
