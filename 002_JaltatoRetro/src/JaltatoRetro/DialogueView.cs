/*
 * Plays one scripted intro sequence as a process run by ApplicationManager, with the live instance
 * kept in the static current. The constructor stops any earlier instance, then Initialize loads
 * the IntroView and starts the process, and Update drives that view every frame. When the view
 * raises OnEnd, hIntroEnd resumes the game, writes the LAST_DIALOGUE/END event and stops this
 * process, and Destroy then clears current.
 */
using UnityEngine;
using telvaTro.Events;
using telvaTro.Processes;

namespace JaltatoRetro
{
    public class DialogueView : Process
    {
        protected string _introFileName = null;
        protected IntroView _introView;
        public static DialogueView current;

        public DialogueView(string introFile)
        {
            if (current != null)
            {
                ApplicationManager.Stop(current);
            }

            _ignorePause = true;
           _introFileName = introFile;
            // current is set before Initialize, so it already names this instance when
            // ApplicationManager.Run is called.
            current = this;

            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();

			_introView = IntroView.CreateFromFile(_introFileName);
			_introView.OnEnd += new IntroView.IntroViewEvent(hIntroEnd);


            ApplicationManager.Run(this);
        }
        public override void Update()
        {
            base.Update();
			if (_introView != null)
			{
                _introView.Update();
			}
            


        }

        public override void Destroy()
        {
			_introView.OnEnd -= new IntroView.IntroViewEvent(hIntroEnd);
			if (_introView != null)
			{
				_introView.Destroy();
			}
            current = null;
            base.Destroy();
        }

        public void hIntroEnd()
        {
			// A new delegate instance can remove the handler because C# delegates compare equal by
			// target and method.
			_introView.OnEnd -= new IntroView.IntroViewEvent(hIntroEnd);
            JaltatoRetroGame.current.Resume();			
            ((EventManager)ApplicationManager.Services.Get<IEventManager>()).WriteEvent("LAST_DIALOGUE","END");
            ApplicationManager.Stop(this);
        }
    }
}
