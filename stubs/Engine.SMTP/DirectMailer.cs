// Stands in for the maker's Engine.SMTP: the queue of checks and its threads.
using System.Collections.Generic;
using System.Threading;

namespace Engine.SMTP
{
    public class DirectMailer
    {
        private readonly Queue<SMTPTask> queue = new Queue<SMTPTask>();
        private bool started;
        private int workers;

        public SendingType SendingType { get; set; }
        public SendingMode SendingMode { get; set; }
        public int ThreadsCount { get; set; }
        public int Timeout { get; set; }
        public ServersList Socks5List { get; set; }

        public void Start()
        {
            lock (this.queue)
            {
                this.started = true;
                this.StartWorkers();
            }
        }

        public void AddTask(SMTPTask task)
        {
            lock (this.queue)
            {
                this.queue.Enqueue(task);
                this.StartWorkers();
            }
        }

        private void StartWorkers()
        {
            while (this.started && this.workers < this.ThreadsCount && this.workers < this.queue.Count)
            {
                this.workers++;
                new Thread(this.Work) { IsBackground = true }.Start();
            }
        }

        private void Work()
        {
            while (true)
            {
                SMTPTask task;
                lock (this.queue)
                {
                    if (this.queue.Count == 0)
                    {
                        this.workers--;
                        return;
                    }
                    task = this.queue.Dequeue();
                }

                task.SendingMode = this.SendingMode == SendingMode.Direct ? TaskSendingMode.Direct : TaskSendingMode.ProxyChain;
                Sender sender = new Sender { Socks5List = this.Socks5List, Timeout = this.Timeout, smtpTask = task };
                task.Sender = sender;
                sender.TestSend();
            }
        }
    }
}
