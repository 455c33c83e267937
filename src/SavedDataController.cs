/*
 * A generic MonoBehaviour base class that loads data from dataPath through AssetUtility the first
 * time SavedData is read. When loading fails, it builds defaults through the subclass's
 * FillInitialData and saves them. It raises onStoredPlayerDataUpdated before every save.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class SavedDataController<DataType> : MonoBehaviour where DataType : class, new() {
    [SerializeField]
    private string dataPath;

    public UnityEvent onStoredPlayerDataUpdated = new UnityEvent();

    private DataType savedData;
    public DataType SavedData {
        get {
            if (savedData == null)
                savedData = LoadData();
            return savedData;
        }
        private set {
            savedData = value;
        }
    }

    private DataType LoadData() {
        // The new object is assigned to savedData before SaveData runs. SaveData reads SavedData,
        // so the getter then returns this object instead of calling LoadData again.
        if (!AssetUtility.LoadData<DataType>(dataPath, out var data)) {
            data = this.GetInitialData();
            this.savedData = data;
            this.SaveData();
        }

        return data;
    }

    private DataType GetInitialData() {
        DataType initialData = new DataType();
        this.FillInitialData(initialData);
        return initialData;
    }
    protected abstract void FillInitialData(DataType initialData);

    public void SaveData() {
        // Exceptions from listeners are only logged, so the data is still written.
        try {
            this.onStoredPlayerDataUpdated.Invoke();
        }
        catch (System.Exception ex) {
            Debug.LogException(ex);
        }

        AssetUtility.SaveData<DataType>(this.dataPath, this.SavedData);
    }

    public void ResetData() {
        // Reset replaces the in-memory data with fresh defaults and saves them immediately.
        this.SavedData = this.GetInitialData();
        this.SaveData();
    }
}
