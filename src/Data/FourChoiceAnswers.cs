namespace Quran.Data
{
    /// <summary>
    /// Choice number of a <see cref="FourChoiceAnswer"/>; None means no answer.
    /// </summary>
    public enum FourChoiceAnswers { None, Choice1, Choice2, Choice3, Choice4 }
}
