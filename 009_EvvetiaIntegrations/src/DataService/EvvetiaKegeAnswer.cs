/*
 * Settable carrier for one question's answer: its number, time, answer grid and whether it has an
 * answer.
 */
namespace Evvetia.Integrations.DataService
{
    public class EvvetiaKegeAnswer: IEvvetiaKegeAnswer
    {
        public int Number { get; set; }
        public int AnswerTime { get; set; }
        public string[,] Answer { get; set; }
        public bool HasAnswer { get; set; }
    }
}
