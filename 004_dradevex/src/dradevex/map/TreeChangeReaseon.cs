namespace dradevex.map
{
    //used in TrackTree
    public enum TreeChangeReaseon { RemovedNode, AddedNode, MovedNodeUp, MovedNodeDown, ChangedNodeName }
}
