/*
 * Models a KYC question with its ordered answer options, and offers a copy constructor that
 * deep-copies those answers.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed
{
    public class Question
    {
        public Question()
        {
        }

        public Question(Question question)
        {
            if (question != null)
            {
                Id = question.Id;
                Order = question.Order;
                Name = question.Name;
                // Clones each answer through its own copy constructor into a new list; a null list
                // stays null.
                Answers = question.Answers?.Select(a => new Answer(a)).ToList();
            }
        }

        public string Id { get; set; }
        public int Order { get; set; }
        public string Name { get; set; }
        public IList<Answer> Answers { get; set; }
    }
}
