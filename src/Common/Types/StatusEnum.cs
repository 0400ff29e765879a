namespace SelraNia.Common.Types {
    /// <summary>
    /// The special status of a document, stored by name in its "SpecialStatus" column.
    /// </summary>
    public enum StatusEnum {
        Active,
        Saved,
        Cancelled,
        InProcess,
        Rejected,
        Completed,
        Frozen,
        PendingApproval,
        Draft,
        Received,
        Completing,
        Queued,
        Processed,
        ForwardRejected,
        ForwardComplete,
        ForwardCancel,
        Forward,
        Sent
    }
}
