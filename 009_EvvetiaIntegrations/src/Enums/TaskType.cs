namespace Evvetia.Integrations.Enums
{
    /// <summary>
    /// Simple is 0, so it is the default value.
    /// </summary>
    public enum TaskType
    {
        Simple = 0,
        Multiple = 1,
        SelectOne = 2,

        Multy = Multiple,

        // Task kinds the station's views name: the choice of one variant (select-one in the KIM
        // metadata), and kinds of their own that this metadata does not give.
        Chooser = SelectOne,
        Choice = SelectOne,
        SelectAnswer = SelectOne,
        SingleChoice = SelectOne,
        // The exam screens time a one-answer task (simple in the metadata) by its answer and a task
        // of several answers (multiple) by their sum under these names
        Voice = Simple,
        Understanding = Multiple,
        Speech = 4,
        Speaking = 5,
        Read = 6,
        Reading = 7,
        Audio = 8,
        QuestionReading = 10,
        QuestionWriting = 11,
        SinglePlanned = 12,
    }
}
