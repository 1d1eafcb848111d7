// The layout orientation enum is AlreTor.BLL.Orientation (AlreTor/BLL/Orientation.cs).
