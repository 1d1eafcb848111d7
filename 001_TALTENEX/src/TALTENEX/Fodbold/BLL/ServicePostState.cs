namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Internal use, for instance in AuthenticationDataRetriever
    /// </summary>
    public enum ServicePostState{

        /// <summary>
        /// Waiting is value 0; Complete is separate from the success and failure states.
        /// </summary>
        Waiting,
        Executing,
        Complete,
        CompleteWithSuccess,
        CompleteWithFailure

    }

}
