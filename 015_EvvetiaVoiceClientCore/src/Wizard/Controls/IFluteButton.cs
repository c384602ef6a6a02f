/*
 * A button that raises OnFluteClick and is given a CommandFluteButton and an image; None is the
 * last command, value 3.
 */
using System;
using System.Drawing;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public interface IFluteButton
    {
        event Action OnFluteClick;

        void SetCommand(CommandFluteButton cmd);

        void SetImage(Image image);
    }

    public enum CommandFluteButton
    {
        Play,
        Stop,
        Record,
        None
    }
}
