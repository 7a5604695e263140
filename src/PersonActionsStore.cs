/*
 * Builds each character's menu actions from hard-coded data. Get tests the person's Name, and once
 * the Job, in a fixed order, and returns a new list for the first match. Look actions carry a
 * fixed text, and talk actions wrap a TalkTree whose TalkPairs can hold a nested tree, extra lines
 * in NextAnswers and trailing key arguments. Those keys link entries into one sequence: the key
 * that ends one step reappears at the start of the next, and the computer's Validate card sets
 * AccessKey and RewardKey directly. Any name without a branch throws, and that surfaces in
 * Person.Awake.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class PersonActionsStore
    {
        /// <summary>
        /// The first matching test returns, so the order of the tests decides which list a person
        /// gets.
        /// </summary>
        public static List<PersonAction> Get(Person person)
        {
            if (person.Name == "Edwin")
            {
                // A new list is built on each call, so every Person holds its own action objects.
                return new List<PersonAction>
                {
                    new LookAtPersonAction("A very regular square. He looks familiar and nervous."),
                    new TalkWithPersonAction(new TalkTree("What is going on?","The mansion has been surrounded by dozens of angry servants. They are attempting to kill us all while we are attempting not to be killed. I wonder where my nephew is right now...", "I do feel confused...", "You suffered several traumas of every kind during the last hours, Philip. The rare thing would be to feel clever and optimistic."))
                };
            }

            // The first pair passes a nested TalkTree as its third argument. MenuManager switches
            // to a chosen pair's Branch after its answer, which is how follow-up questions appear.
            if (person.Name == "Moore")
            {
                // The second pair has no nested tree, so after its answer MenuManager lists this
                // same tree again.
                return new List<PersonAction>
                {
                    new LookAtPersonAction("Some isosceles triangles like this one achieve to acquire a technical degree and direct some minor employees."),
                    new TalkWithPersonAction(new TalkTree(
                        new TalkPair("What is all this in the wall?", "Well, we took all the furniture, some walls and heretic files and piled them so nobody can go in.", new TalkTree("Has anyone noticed that, either way, we cannot go out?","Well, that's problem. The first one, you know? Was not no be transformed into tiny, tiny pieces, Sir.")),
                        new TalkPair("I would like to go out", "I am afraid you can't do that, Sir. Outside everything smells like death."))
                        )
                };
            }

            // The third pair's trailing KEY5 and KEY6 continue from the computer's Validate card,
            // the action that rewards KEY5.
            if (person.Name == "Bradbury")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("A very regular pentagon serving to The Order. His job was about kerosene rather than water. This people has been destroying heretic documents lately."),
                    new TalkWithPersonAction(new TalkTree(
                        new TalkPair("Who is inside?", "How you dare to ask that? The Lord of this vast lands, the Perfection itself, the guide for us all in the search for understanding."),
                        new TalkPair("I would like to cross that door", "No one can without a good reason, such as being an imminent savior. We are surrounded by those asymmetric clerks; we cannot just put our Leader in danger."),
                        new TalkPair("I have an audience with Lord Pratchett", "It seems correct, although I would not trust such a pro rebel as Gibson is. But his father is who everybody knows and... You know how things work it this life, Philip.", Keys.KEY5, Keys.KEY6)
                        )
                    )
                };
            }

            // The talk tree uses the same four-string form as the first entry, with no pairs, keys
            // or nesting.
            if (person.Name == "Crichton")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("Some triangles who reach not to be isosceles but are not straight enough to finish as soldiers remain as managers and guardians of The Order"),
                    new TalkWithPersonAction(new TalkTree("Who is inside?","Pardon?","I would like to cross that door.","This is not up to me, Sir, due to the fact that I am here avoiding that anyone does so."))
                };
            }

            // There is no look action here, so the menu offers only the talk option. The third
            // pair's KEY2 and KEY3 follow the nested pair carrying KEY1 and KEY2 in a later
            // entry's tree.
            if (person.Name == "Huxley")
            {
                return new List<PersonAction>
                {
                    new TalkWithPersonAction(new TalkTree(
                        new TalkPair("What happened here?", "They detonated something on the other side of the wall, some pieces broke aside and we three are thinking about how to fix it.", new TalkTree("Any idea of what to do with the wall?", "The first idea was to pile the pieces again, but we are not strong enough to do so. Some days you just want to have glue.")),
                        new TalkPair("Are you a closed team?", "Somehow, we are. You can hang around, no problem, but people of my and their kind take care of this issues more often that your people. You should know that."),
                        new TalkPair("Gibson wants to know if there is a small hole in the wall", "Not really, not yet, although it will not take long or a very hard effort. And once a single of those spiky ignorant fits in, it will be us or they. I do not want to think about that!", Keys.KEY2, Keys.KEY3)
                        )
                    )
                };
            }

            // Look-only entry: selecting this person shows a single menu action.
            if (person.Name == "Jay")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("It does not seem like he knows how to repair it, but he probably knows.")
                };
            }

            if (person.Name == "Bob")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("He is carefully looking to the pieces and does not say a word.")
                };
            }

            // Matched by Job rather than Name, so every person with Job Soldier not caught by a
            // name test above lands here. The name tests below run only for people whose Job is
            // something else.
            if (person.Job == "Soldier")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("I would never like to meet that sharp spike in private. When those maniacs run for you, you run for your life or better, consider yourself split.")
                };
            }

            // The last pair's key arguments are null and KEY1, and KEY1 is where the chain of keys
            // starts.
            if (person.Name == "Clarke")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("I never seen someone so old and committed with a few low class soldiers. They must be our only hope..."),
                    new TalkWithPersonAction(new TalkTree(
                        new TalkPair("What is going on?", "My troops need to be inspected. Six of my men died during the last fight and it is mandatory to check that these ones can still resist one of those strike bombs the rebels made"),
                        new TalkPair("They all look so parallel...", "My troops know how to stand. I met them when they were not longer than any of my sides; and they have received training since then!"),
                        new TalkPair("Do you need any help?", "From an administrator like you? You should talk to someone who knows how you could serve in this war. The last pentagon I seen in the battlefield was finally renamed as Tangram.", null, Keys.KEY1)
                        )
                    )
                };
            }

            // Both actions are look actions; the second passes an extra leading string, the
            // two-string form the computer entry uses for Status and Advice.
            if (person.Name == "Poe")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("Rotating is an art that goes with the skill to identify who is rotating. This way high class people exhibit how many sides they have and clarify the environment for those who wander in the middle of a social meeting."),
                    new LookAtPersonAction("Talk", "This makes me feel so relaxed and meaningful...")
                };
            }

            // Validate card stays hidden until KEY4 is collected, because GetAvailableActions
            // filters by IsAvailable. Once it is shown, this entry fills all three MenuManager
            // slots, and PersonAction.Activate collects KEY5 after the action runs.
            if (person.Name == "Computer")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("Status", "21h.33m. 19°. Home of Sir Pratchett. X: 123.543654 Y: 73.238159."),
                    new LookAtPersonAction("Advice", "Eat healthy, sport, star away from women."),
                    new LookAtPersonAction("Validate card", "You are now entitled by Gibson Pratchett to meet Lord Pratchett.") {AccessKey = Keys.KEY4, RewardKey = Keys.KEY5}
                };
            }

            // Two look actions, the first passing the leading Talk string as in the entry before
            // the computer.
            if (person.Name == "Murray")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("Talk", "The Son or the Lord does not want to go with his father, therefore I am here protecting him. It is what it is meant to be done!"),
                    new LookAtPersonAction("He is the kind of person who will never ask why he does what he does, the product of years of army school.")
                };
            }

            // The second top-level pair opens a nested tree whose keyed pair, KEY1 then KEY2, sets
            // two NextAnswers. MenuManager therefore shows its answer and then one follow-up line
            // per confirm before listing the tree again. The third top-level pair, KEY3 then KEY4,
            // adds one follow-up line.
            if (person.Name == "Gibson")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("It looks like a perfect, young, wise circle. If the son is here, the father must be somewhere nearby."),
                    new TalkWithPersonAction(new TalkTree(
                        new TalkPair("Who are you?", "I am the son of Lord Pratchett, one of the most perfect circles nearby. But that means barely nothing, actually. This is the end of an Era."),
                        new TalkPair("What are you doing in here?",
                            "I want to be apart. I have been trying to convince my father about not to be so selfish.",
                            new TalkTree(
                                new TalkPair("What do you mean?", "This has been hold for too long. Now it is time for things to change, but changes make people afraid. I think we should consider alternative ways to straight confrontation."),
                                new TalkPair("Commander Clark said I may be helpful",
                                    "Really? That is a really great surprise in such a bad context, although an administrator like you should be only able to perform diplomatic mission. Otherwise, it would be suicidal. Let me think...",
                                    Keys.KEY1,
                                    Keys.KEY2
                                    ) {
                                        NextAnswers = new List<string>
                                        {
                                        "Let's take into account that they are silent now, then they are probably thinking. We are enclosed into a scape-less fortress. And violence will bring the death of us all.",
                                        "I got it! But first I need you to ask for some information. I listened bombs outside but ignore what the status of the walls is. Please, check if any of the walls may have a small hole."
                                        }
                                    }
                                )
                                ),
                        new TalkPair("The wall has no hole but it would not take much to make one", "Perfect! So you can show your eye trough it and talk with the other side while no spike can go deeply in; it is risky, but negotiation seems like our only true hope.", Keys.KEY3, Keys.KEY4)
                            {
                                NextAnswers = new List<string>
                                {
                                    "Please, take this card and show it to the computer that you will find right outside this room. You will get an audience with my Father. It has been two days that he does not speak to me, but he has no reason to ignore you. Tell him about my plans."
                                }
                            }
                        )
                    )
                };
            }

            // Another look-only entry; this one and the next each give a single action.
            if (person.Name == "Hypatia")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("She is at her room; otherwise, it would be extremely risky to let a thin line walk around without hurting someone.")
                };
            }

            if (person.Name == "Curie")
            {
                return new List<PersonAction>
                {
                    new LookAtPersonAction("Contrary to her brother, she looks really respectful and conformist with the establishment.")
                };
            }

            // The tree is three levels deep, and each of the first two levels holds a single pair.
            // The last level's three questions share the same answer and the same briefing, so any
            // choice plays that answer plus eight briefing lines: Guards fires at the fifth line
            // and the game ends after the last.
            if (person.Name == "Lord Pratchett")
            {
                // This tree is built from an explicit List of TalkPair, unlike the argument-list
                // form the other entries use.
                return new List<PersonAction>
                {
                    new TalkWithPersonAction(new TalkTree(new List<TalkPair>
                    {
                        new TalkPair("Hello, my Lord Pratchett", "Let me guess, you must be... Philip. Your corners are slightly longer than Bradbury's. And what does a Sir want from a Lord in such a difficult situation?",
                            new TalkTree(new List<TalkPair>
                            {
                                new TalkPair("My Lord, I think that I know how to go alive from here",
                                    "Do not tell me! It is... negotiation?",
                                    new TalkTree(
                                        new TalkPair("Not really “negotiation”, only...", "Shut up, servant. Shut up...") { NextAnswers = GetFinalBriefing() },
                                        new TalkPair("That depends on how you define the terms.", "Shut up, servant. Shut up...") { NextAnswers = GetFinalBriefing() },
                                        new TalkPair("Yes, that was exactly what I was thinking about!", "Shut up, servant. Shut up...") { NextAnswers = GetFinalBriefing() }
                                        )
                                    )
                            }))
                    }))
                };
            }

            // Door has an empty action list, so selecting it shows a menu with no actions.
            if (person.Name == "Door")
            {
                return new List<PersonAction>();
            }

            // The name is logged before the throw. The exception propagates out of Person.Awake
            // and leaves that person's action list unset.
            UnityEngine.Debug.Log("Can't find person:" + person.Name);
            throw new ArgumentOutOfRangeException("person", "Can'f find person:" + person.Name);
        }

        /// <summary>
        /// Returns a new list on every call, so each of the three final pairs holds its own copy.
        /// MenuManager matches the Guards! and Rest in pieces. lines by exact text, so editing
        /// either here changes those triggers.
        /// </summary>
        public static List<string> GetFinalBriefing()
        {
            return new List<string>
            {
                "It seems to me that you have always enjoyed you eye but never realized about the most basic thing: that we are not equal.",
                "From women -single and crazy lines that cannot be quiet without finishing an innocent- to circles like me and my son-figures that approach the concept of “side” to the idea of “infinite”-, do not you see the differences?",
                "We were not born to satisfy the same functions, which is precisely what servants are claiming outdoors. A world with no Order, a Democracy of Chaos!",
                "Is that what you want?",
                "Guards!",
                "Sorry, my servant, but no person should even conceive to betray The Order. My son is a piece that I cannot kill, but you... what are you?",
                "Just a pice.",
                "Rest in pieces."
            };
        }
    }
}
