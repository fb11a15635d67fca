namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// A change read from the MongoDB oplog, sent to the other side of a synchronization: the
    /// document's id, its collection and the document or update as JSON.
    /// </summary>
    public class OpLogInsertRequest
    {
        public OpLogInsertRequest(string id, string collectionAffected, string data)
        {
            Id = id;
            CollectionAffected = collectionAffected;
            Data = data;
        }

        public string Id { get; }

        public string CollectionAffected { get; }

        public string Data { get; }
    }
}
