/*
 * Per-checkpoint state: unlock, boss and endless flags, best time and objectives. Init rebuilds
 * Objectives for a zero-based checkpoint index within an episode. Every episode adds Completed
 * first, and Hillbilly, Ghetto, Scifi, Communism and NorvaVel add NoDamage. A switch on the
 * one-based checkpoint then sets Unlocked and Boss and adds a FastTime requirement. Escobar also
 * adds a BallSack count, Pyroland a FireWindows count and Holydriver a PopeDeliverable count. Each
 * objective is one star in Episode.GetStarsUnlocked, so the length of this list is the star count
 * of the checkpoint.
 */
using System.Collections.Generic;
using FreakData;

public class CheckpointData {

	/// <summary>
	/// Init sets this true only for Hillbilly checkpoint 1; every other case sets it false.
	/// </summary>
	public bool Unlocked;

	/// <summary>
	/// Init sets this true on the last case of Hillbilly, Ghetto, Scifi, Communism and Escobar, and
	/// never sets it false.
	/// </summary>
	public bool Boss;

	/// <summary>
	/// Init never assigns this field.
	/// </summary>
	public bool Endless;

	/// <summary>
	/// Init leaves this untouched, so a new instance keeps 0.
	/// </summary>
	public float BestTime;

	/// <summary>
	/// Order set by Init: Completed, then NoDamage where used, then FastTime, then any
	/// episode-specific counter.
	/// </summary>
	public List<Objective> Objectives; 

	/// <summary>
	/// Takes a zero-based index; for example, Hillbilly index 0 becomes case 1, which is unlocked
	/// and gets Completed, NoDamage and FastTime 90.
	/// </summary>
	public void Init(int checkpoint, Enums.Episode episodeCode)
	{
		// A new list is created each call, so calling Init again drops any Done state held by the
		// old objectives.
		Objectives = new List<Objective>();

		

		// Converts to one-based numbering; an index past the last case matches no case, which
		// leaves only the shared objectives and the Unlocked value unchanged.
		checkpoint++;
		// An episode code with no case leaves Objectives empty and every flag as it was.
		switch (episodeCode)
		{
			// Six checkpoints: cases 1 to 5 give three stars each and the boss at 6 gives two, for
			// 17 in all.
			case Enums.Episode.Hillbilly:
				Objectives.Add(new Completed());
				Objectives.Add(new NoDamage());

				switch (checkpoint)
				{
					case 1:
						// The only assignment of true to Unlocked across all episodes.
						Unlocked = true;
						Objectives.Add(new FastTime(){Requirement = 90f});
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 95f });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 100f });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 100f });
						break;
					case 6:
						Boss = true;
						Unlocked = false;
						break;
				}
				break;
			// Seven checkpoints; as in Hillbilly, the boss at 7 gets no FastTime.
			case Enums.Episode.Ghetto:
				Objectives.Add(new Completed());
				Objectives.Add(new NoDamage());
			switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 75f });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 75f });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 6:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 75f });
						break;
					case 7:
						Boss = true;
						Unlocked = false;
						break;
				}
				break;
			// Eight checkpoints; unlike Hillbilly and Ghetto, the boss at 8 also gets FastTime 75.
			case Enums.Episode.Scifi:
				Objectives.Add(new Completed());
				Objectives.Add(new NoDamage());
				switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 70f });
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 95f });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 120f });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 100f });
						break;
					case 6:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 110f });
						break;
					case 7:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 105f });
						break;
					case 8:
						Boss = true;
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 75f });
						break;
				}
				break;
			// Nine checkpoints with three objectives each, which makes 27 possible stars; the boss
			// at 9 needs FastTime 90.
			case Enums.Episode.Communism:
				Objectives.Add(new Completed());
				Objectives.Add(new NoDamage());
				switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 75f });
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 6:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 100f });
						break;
					case 7:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 8:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
					case 9:
						Boss = true;
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						break;
				}
				break;
			// No NoDamage here; each of the ten checkpoints adds FastTime and a BallSack count
			// from 1 to 3, and the boss at 10 needs 3.
			case Enums.Episode.Escobar:
				Objectives.Add(new Completed());
				switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 80f });
						Objectives.Add(new BallSack() { Requirement = 1 });
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 80f });
						Objectives.Add(new BallSack() { Requirement = 1 });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 70f });
						Objectives.Add(new BallSack() { Requirement = 3 });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new BallSack() { Requirement = 1 });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 95f });
						Objectives.Add(new BallSack() { Requirement = 1 });
						break;
					case 6:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 105f });
						Objectives.Add(new BallSack() { Requirement = 1 });
						break;
					case 7:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new BallSack() { Requirement = 2 });
						break;
					case 8:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new BallSack() { Requirement = 2 });
						break;
					case 9:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new BallSack() { Requirement = 2 });
						break;
					case 10:
						Boss = true;
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new BallSack() { Requirement = 3 });
						break;
				}
				break;
			// Five cases with no Boss flag; the FastTime requirements range from 105 to 150.
			case Enums.Episode.NorvaVel:
				Objectives.Add(new Completed());
				Objectives.Add(new NoDamage());
				switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() {Requirement = 105f});
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 110f });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 135f });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 150f });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 120f });
						break;
				}
				break;
			// Seven cases with no NoDamage and no Boss; FireWindows counts range from 1 to 5.
			case Enums.Episode.Pyroland:
				Objectives.Add(new Completed());
				switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 65f });
						Objectives.Add(new FireWindows() { Requirement = 3 });
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						Objectives.Add(new FireWindows() { Requirement = 4 });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new FireWindows() { Requirement = 3 });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 100f });
						Objectives.Add(new FireWindows() { Requirement = 1 });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						Objectives.Add(new FireWindows() { Requirement = 4 });
						break;
					case 6:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						Objectives.Add(new FireWindows() { Requirement = 5 });
						break;
					case 7:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 75f });
						Objectives.Add(new FireWindows() { Requirement = 2 });
						break;
				}
				break;
			// Six cases with no NoDamage and no Boss; each needs PopeDeliverable 3.
			case Enums.Episode.Holydriver:
				Objectives.Add(new Completed());
				switch (checkpoint)
				{
					case 1:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 65f });
						Objectives.Add(new PopeDeliverable() { Requirement = 3 });
						break;
					case 2:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						Objectives.Add(new PopeDeliverable() { Requirement = 3 });
						break;
					case 3:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 90f });
						Objectives.Add(new PopeDeliverable() { Requirement = 3 });
						break;
					case 4:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 100f });
						Objectives.Add(new PopeDeliverable() { Requirement = 3 });
						break;
					case 5:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						Objectives.Add(new PopeDeliverable() { Requirement = 3 });
						break;
					case 6:
						Unlocked = false;
						Objectives.Add(new FastTime() { Requirement = 85f });
						Objectives.Add(new PopeDeliverable() { Requirement = 3 });
						break;
				}
				break;
		}
	}
}
