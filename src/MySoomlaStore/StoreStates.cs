namespace MySoomlaStore
{
    /// <summary>
    /// What was bought; sent to the restore pop-up as a boxed int.
    /// </summary>
    public enum ItemType
    {
        FirstPack,
        SecondPack,
        ThirdPack,
        Hint
    }

    public enum ItemMarketPurchaseState
    {
        Started,
        Canceled,
        Successed
    }

    public enum BillingState
    {
        NotSupported,
        Supported
    }

    public enum RefreshingState
    {
        None,
        Started,
        Finished,
        Failed
    }

    public enum RestoreState
    {
        None,
        Started,
        FinishSuccessed,
        FinishFailed
    }
}
