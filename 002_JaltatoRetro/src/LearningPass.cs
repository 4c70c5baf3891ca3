/// <summary>
/// States of binding learning, from idle through four learn steps to ended or aborted.
/// </summary>
public enum LearningPass {
	idle, learnKey, learnControllerButton, learnAxis, learnProgressive, learningEnded, learningAborted
}
