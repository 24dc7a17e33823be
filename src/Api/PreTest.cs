/*
 * Handles pre-test requests for the current user through a PreTestManager. Each request's answers
 * arrive as an XML string and are deserialized into an AnswerList, and the manager returns the
 * next questions. Proceed returns the QuestionList object. Proceed2 returns the questions and the
 * progress list serialized back to XML.
 */
using System.Collections.Generic;
using Quran.Data;
using Quran.Data.Bll;
using Quran.Data.Dal.SqlServer;
using Quran.Security;

namespace Quran.Api
{
    public class PreTest: UserSpecificClassBase
    {
       PreTestManager ptm;
       string appPath;
       public PreTest(string appPath)
       {
           this.appPath = appPath;
           // The user id is read once here and passed as a Guid value, so later changes to
           // UserSettings.Default.UserId do not rebind this manager.
           ptm = new PreTestManager(UserSettings.Default.UserId, appPath);
       }

       public QuestionList Proceed(string answerList)
       {
           AnswerList answers;
           XmlFormatter.Deserialize(answerList, out answers);
           QuestionList ql = ptm.GetQuestions(answers);
           List<int> p = ptm.GetProgress();
           PreTestResponse ptr = new PreTestResponse(ql, p);
           return ql;
       }

       public List<int> GetProgress()
       {
           return ptm.GetProgress();
       }

       public string Proceed2(string answerList)
       {
           AnswerList answers;
           XmlFormatter.Deserialize(answerList, out answers);
           QuestionList ql = ptm.GetQuestions(answers);
           List<int> p = ptm.GetProgress();
           PreTestResponse ptr = new PreTestResponse(ql, p);
           return XmlFormatter.Serialize(ptr);
       }
    }
}
