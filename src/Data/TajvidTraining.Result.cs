/*
 * Adds training-result data to the partial TajvidTraining class: training, theme and section ids,
 * a correctness flag and a score, each exposed as a read/write property. The constructor copies
 * its six arguments, Text included, into the fields. Its parameter names are the capitalised
 * property names, so the this. prefixes are what select the fields.
 */
using System.Xml.Serialization;

namespace Quran.Data
{
		public partial class TajvidTraining
			{
				private int traningId;
				private int themeId;
				private int sectionId;
				private bool isCorrect;
				private int score;


	public int TraningId
		{
			get
			{return traningId;}
				set
						{
									traningId=value;
						}
			}

	public int ThemeId
		{
			get	{return themeId;}
				set
					{
						themeId=value;
					}
			}

	public int SectionId
		{
			get	 {return sectionId;}
				 set
					{
						sectionId=value;
					}
			}

	public bool IsCorrect
		{
			get	 {return isCorrect;}
				 set
					{
						isCorrect=value;
					}
			}

	public int Score
		{
			get	 {return score;}
				 set
					{
						score=value;
					}
			}

	public TajvidTraining(int TraningId,int ThemeId,int SectionId,string Text,bool IsCorrect, int Score)
					{
						this.traningId=TraningId;
						this.themeId=ThemeId;
						this.sectionId=SectionId;
						this.text=Text;
						this.isCorrect=IsCorrect;
						this.score=Score;
		}
	}
}
