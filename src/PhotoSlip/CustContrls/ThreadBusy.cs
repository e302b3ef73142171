/*
 * Static helpers for background work. StartWork runs a pair of handlers on a new BackgroundWorker.
 * ThreadNum works as a busy gate: a positive value set from MainThread while not busy keeps that
 * thread in Start's 100 ms sleep loop. The loop ends when another thread sets ThreadNum to zero or
 * less, which calls Completed.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls
{
    public static class ThreadBusy
    {
        // 一个线程有一个线程对象(操作线程属性和线程方法的类实例)
        // 设置一个全局变量用来做主线程控制
        // 如果线程对象和线程状态为字普通变量而不是BackgroundWorder中的对象和属性，则线程间数据传递要通过参数传递，(如：在线程中改变控件，不能通过字普通变量改变控件状态)
        // 字普通变量做参数传递类型为：1.不能传递控件对象，2.线程状态不能改变界面

        public static Thread MainThread;//主控制线程

        private static bool _isBusy;

        private static int _threadNum;
        public static int ThreadNum
        {
            get { return _threadNum; }
            set
            {
                if (value > 0)
                {
                    // Positive values set from any thread other than MainThread are ignored. If
                    // MainThread was never assigned, every positive value is ignored.
                    if (Thread.CurrentThread != MainThread) return;
                    //当前线程若为非主线程不进行任何操作
                    _threadNum = value;

                    if (!_isBusy)
                    {
                        // _isBusy is set before Start because Start does not return until the loop
                        // is released. Later positive values then only update the count.
                        _isBusy = true;
                        ThreadBusy.Start();
                    }
                }
                else
                {
                    _threadNum = 0;
                    if (_isBusy)
                    {
                        // Clearing the flag ends the sleep loop, so the blocked MainThread returns
                        // from the setter.
                        ThreadBusy.Completed();
                        _isBusy = false;
                    }
                }
            }
        }

        static bool temp = false;

        #region 线程状态控制

        /// <summary>
        /// 结束主线程循环
        /// </summary>
        private static void Completed()
        {
            temp = false;
        }

        /// <summary>
        /// 开始主线程循环
        /// </summary>
        private static void Start()
        {
            temp = true;
            while (temp)
            {
                Thread.Sleep(100);
            }
        }
        #endregion

        public static void StartWork(DoWorkEventHandler startFunc, RunWorkerCompletedEventHandler completedFunc)
        {
            BackgroundWorker backgroundworker =new BackgroundWorker();
            // Both handlers are wrapped through Invoke, so a null handler throws here before the
            // worker starts.
            backgroundworker.DoWork += new DoWorkEventHandler(startFunc.Invoke);
            backgroundworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completedFunc.Invoke);//得到一个后台对象
            backgroundworker.RunWorkerAsync();
        }
    }
}
