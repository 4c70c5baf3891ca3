/*
 * Runs the same binding screen for a game controller, with the name of the first plugged
 * controller as the subtitle, or a fixed notice when none is plugged in.
 */
using System;
using UnityEngine;
using telvaTro.Accessibiliy;

namespace JaltatoRetro
{
    public class JaltatoRetroViewState_Controls_DefineController : JaltatoRetroViewState_Controls_Define
    {
        public JaltatoRetroViewState_Controls_DefineController(JaltatoRetroView parentGameView)
            :base (parentGameView)
        {
        }
        
        /// <summary>
        /// Runs inside base Initialize once ipfman is set, and before buildInterface reads
        /// learnDevice and titleString.
        /// </summary>
        public override void myInit()
        {
          learnDevice = LearnDevice.controller;   
          
          String ctrlName = string.Empty;
          if (ipfman.numbersOfPluggedControllers() > 0)
          {
            ctrlName = ipfman.getControllerName(0);
          }
          else
          {
            ctrlName = "No controllers found";
          }
          
          titleString = ctrlName;
        }
    }
}
