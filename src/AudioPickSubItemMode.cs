using UnityEngine;

/// <summary>
/// Modes for picking one item from an AudioItem.
/// </summary>
public enum AudioPickSubItemMode
{
	/// <summary>
	/// Disabled / silence.
	/// </summary>
	Disabled,

	/// <summary>
	/// Simple random.
	/// </summary>
	Random,

	/// <summary>
	/// Random not same twice.
	/// </summary>
	RandomNotSameTwice,

	/// <summary>
	/// Sequence - restart at end of all.
	/// </summary>
	Sequence,

	/// <summary>
	/// Sequence with random start - restart at end of all.
	/// </summary>
	SequenceWithRandomStart,
	
	/// <summary>
	/// All simultaneously.
	/// </summary>
	AllSimultaneously,
	
	/// <summary>
	/// Choose two simultaneously.
	/// </summary>
	TwoSimultaneously,

    /// <summary>
    /// Sequence start randomly, but keep to sequence when stopping and restarting with always the same clip
    /// </summary>
    StartLoopSequenceWithFirst,

    /// <summary>
    /// same as random, but copes with an additional bool value to collectively pick from the odds or evens
    /// </summary>
    RandomNotSameTwiceOddsEvens
}
