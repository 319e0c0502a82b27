/*
 * Logs dvorak in and answers two questions on the Rating tab. Each option is tapped by its offset
 * from the question's numbered line, and the server's stored answers are checked after each send.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>Answering a campaign's questions on the Rating tab (J20).</summary>
	public class RatingTests : AppTests
	{
		[Fact]
		public void AnAnswerChosenAndSentIsStoredOnTheServerAndTheQuestionLeavesTheList()
		{
			ChooseProvider();
			LogIn("dvorak", "heslo3");
			// Taken before any send; the later asserts rely on this dictionary showing what the
			// server stored.
			var answers = Store.Tenants["demo"].Users.Single(u => u.Login == "dvorak").Answers;

			OpenTab("Rating");
			var question = Phone.Find("How did you like your lunch?");
			Tap("How did you like your lunch?");
			var screen = Tap("] Rate now");
			Assert.Contains("Select rating", screen);
			// Sending with no option chosen stores nothing and only asks for a rating.
			Assert.Empty(answers);
			Answer("Cancel");

			// The fourth of the five stars.
			Phone.Do($"tap {question + 4}");
			Assert.Contains("Thank you for your rating", Tap("] Rate now"));
			screen = Answer("Cancel");
			Assert.DoesNotContain("How did you like your lunch?", screen);
			Assert.Equal(new Dictionary<int, int> { [1] = 4 }, answers);

			question = Phone.Find("How was the portion size?");
			Tap("How was the portion size?");
			// Too small, Just right, Too big.
			Phone.Do($"tap {question + 2}");
			Tap("] Rate now");
			Assert.Contains("No rating", Answer("Cancel"));
			Assert.Equal(new Dictionary<int, int> { [1] = 4, [2] = 2 }, answers);
		}
	}
}
