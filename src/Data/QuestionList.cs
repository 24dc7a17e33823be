using System;
using System.Collections.Generic;


namespace Quran.Data
{
/// <summary>
/// stores a list of exam questions
/// </summary>
[Serializable]
public class QuestionList : List<Question>
{
    Guid testId;
    public AnswerList corrAnswers;           //correct answers are only populated at the lesson exam results page

    public QuestionList() : base()
    {
        testId = Guid.NewGuid();
    }
    public QuestionList(Guid testId)
    {
        this.testId = testId;
    }

    public QuestionList(int capacity) : base(capacity) 
    {
        testId = Guid.NewGuid();
    }

    public QuestionList(int capacity,Guid testId) : base(capacity)
    {
        this.testId = testId;
    }
    /// <summary>
    /// returns the question from the list based on the question no
    /// </summary>
    /// <param name="questionNo">question no</param>
    /// <returns>a question object</returns>
    public Question GetQuestion(int questionNo)
    {
       return this[questionNo - 1];
    }
    /// <summary>
    /// adds a question to a question no
    /// </summary>
    /// <param name="questionNo">question no to be added at</param>
    /// <param name="question">question to be added</param>
    public void AddQuestion(int questionNo,Question question)
    {

        this.Insert(questionNo - 1, question);
    }


    /// <summary>
    /// removes a question from a questionno
    /// </summary>
    /// <param name="questionNo"></param>
    public void RemoveQuestion(int questionNo)
    {
        this.RemoveAt(questionNo - 1);
    }

    public Guid TestId
    {
        get
        {
            return testId;
        }
        set
        {
            testId = value;
        }
    }

    public AnswerList CorrectAnswers
    {
        get
        {
            return corrAnswers;
        }
        set
        {
            corrAnswers = value;
        }
    }

}
    /// <summary>
    /// stores a list of lessonResults
    /// </summary>
    public class LessonResultsList : List<LessonResult>
    {
        public LessonResultsList() : base() { }
        public LessonResultsList(int capacity) : base(capacity) { }
    }
}
