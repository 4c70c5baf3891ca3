/// <summary>
/// Delegate that takes a learning pass descriptor and an input entry, and returns bool.
/// </summary>
public delegate bool BindingLearningPass (LearningPassDescriptor pass, InputEntry binding);
