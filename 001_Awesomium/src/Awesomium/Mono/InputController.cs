/*
 * Tracks which kinds of user input a view ignores, as a ViewInput flag set, and keeps a stack of
 * earlier states so each blocking change can be undone in turn. Block, Block(input) and the four
 * Is...Ignored setters push the current status before they change it, and Restore pops one entry
 * back, so calls pair up like a nesting. RestoreAll drops the whole history, and disposing the
 * controller performs one Restore.
 */
using System;
using System.Collections.Generic;

namespace Awesomium.Mono
{
    /// <summary>
    /// Represents a controller for the input of a WebView.
    /// You can use this class to enable or disable the input,
    /// and to recover the previous status when it was blocked.
    /// </summary>
    /// <seealso cref="Awesomium.Mono.WebView.InputController"/>
    public class InputController : ViewModel
    {
        private ViewInput m_status;
        /// <summary>
        /// Holds each status that a blocking call or setter replaced, with the most recent on top.
        /// </summary>
        private Stack<ViewInput> m_history;

        internal InputController()
        {
            m_history = new Stack<ViewInput>();
        }

        /// <summary>
        /// Blocks all input.
        /// </summary>
        public void Block()
        {
            m_history.Push(m_status);
            // Replaces the status with All instead of combining flags, but the earlier status is
            // still on the stack for Restore.
            m_status = ViewInput.All;
        }

        /// <summary>
        /// Blocks input for the given members.
        /// </summary>
        /// <param name="input">A combination of members from the ViewInput enum.</param>
        public void Block(ViewInput input)
        {
            m_history.Push(m_status);
            m_status |= input;
        }

        /// <summary>
        /// Restores the status of the input to the previous one.
        /// </summary>
        public void Restore()
        {
            // This undoes exactly one change: status Keyboard, then Block(Mouse), gives
            // Keyboard|Mouse, and Restore returns Keyboard. With an empty stack the status is left
            // unchanged.
            if (m_history.Count > 0) m_status = m_history.Pop();
        }

        /// <summary>
        /// Restores all the input.
        /// </summary>
        public void RestoreAll()
        {
            m_status = ViewInput.None;
            m_history.Clear();
        }

        /// <summary>
        /// The status of all the input.
        /// </summary>
        public ViewInput Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// Indicates whether the mouse is being ignored.
        /// </summary>
        public Boolean IsMouseIgnored
        {
            get { return (m_status & ViewInput.Mouse) == ViewInput.Mouse; }
            set
            {
                // The comparisons are left-associative, so the flag test yields a Boolean that is
                // then compared with value. Setting the state it already has returns early,
                // without touching the history or raising PropertyChanged.
                if((m_status & ViewInput.Mouse) == ViewInput.Mouse == value)
                    return;

                m_history.Push(m_status);
                // The early return ensures the Mouse bit is set whenever value is false here, so
                // this XOR always clears the bit and never sets it.
                m_status = value ? m_status | ViewInput.Mouse : m_status ^ ViewInput.Mouse;

                RaisePropertyChanged("IsMouseIgnored");
            }
        }

        /// <summary>
        /// Indicates whether the keyboard is being ignored.
        /// </summary>
        public Boolean IsKeyboardIgnored
        {
            get { return (m_status & ViewInput.Keyboard) == ViewInput.Keyboard; }
            set
            {
                if((m_status & ViewInput.Keyboard) == ViewInput.Keyboard == value)
                    return;

                m_history.Push(m_status);
                m_status = value ? m_status | ViewInput.Keyboard : m_status ^ ViewInput.Keyboard;

                RaisePropertyChanged("IsKeyboardIgnored");
            }
        }

        /// <summary>
        /// Indicates whether the stylus is being ignored.
        /// </summary>
        public Boolean IsStylusIgnored
        {
            get { return (m_status & ViewInput.Stylus) == ViewInput.Stylus; }
            set
            {
                if((m_status & ViewInput.Stylus) == ViewInput.Stylus == value)
                    return;

                m_history.Push(m_status);
                m_status = value ? m_status | ViewInput.Stylus : m_status ^ ViewInput.Stylus;

                RaisePropertyChanged("IsStylusIgnored");
            }
        }

        /// <summary>
        /// Indicates whether the touch input is being ignored.
        /// </summary>
        public Boolean IsTouchIgnored
        {
            get { return (m_status & ViewInput.Touch) == ViewInput.Touch; }
            set
            {
                if((m_status & ViewInput.Touch) == ViewInput.Touch == value)
                    return;

                m_history.Push(m_status);
                m_status = value ? m_status | ViewInput.Touch : m_status ^ ViewInput.Touch;

                RaisePropertyChanged("IsTouchIgnored");
            }
        }

        protected override void OnDispose()
        {
            // Disposal undoes only the latest change, or nothing when the stack is empty.
            Restore();
        }
    }
}
