namespace AlreTor.BLL.DAL.Remote.Service.DTO;

/// <summary>
/// This interface implements the bare minimum API for classes that follow the standard format of database communication returning database data: they are serialized in the form of a single object within a returned JSON array at the root level of the return body.
/// </summary>
public interface IDBReturnDTO {
    /// <summary>
    /// Set once the returned JSON has been deserialized into this object, so callers can tell a
    /// filled DTO from an empty one.
    /// </summary>
    bool Parsed { get; set; }
}
