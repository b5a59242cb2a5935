/*
 * Decides whether the device counts as high spec by matching its model name against the
 * comma-separated "devicetab" text resource. StaticInit stores that result and a mesh upload flag
 * in the two static fields.
 */
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 设备能力检测
/// </summary>
public static class DeviceInfo
{
    public static bool highSpecByDefault = false;
    public static bool supportUploadMeshData = false;

    /// <summary>
    /// 静态初始化方法[在游戏开始的时候调用]
    /// </summary>
    public static void StaticInit()
    {
        //获取设备型号
        //用来判断当前设备是不是低端机或者高端机
        highSpecByDefault = GetDeviceDescriptor(SystemInfo.deviceModel, out supportUploadMeshData);
    }

    /// <summary>
    /// 通过设备名称判断当前设备的名称是否满
    /// </summary>
    private static bool GetDeviceDescriptor(string modelName, out bool uploadMesh)
    {
        uploadMesh = false;
        // If the table cannot be loaded, both results stay false.
        TextAsset file = Resources.Load("devicetab", typeof(TextAsset)) as TextAsset;
        if (file == null)
        {
            return false;
        }
        TextReader reader = new StringReader(file.text);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0)
            {
                string[] parts = line.Split(',');
                // Lines with fewer than four fields are skipped, and only the third field is
                // compared.
                if (parts.Length >= 4)
                {
                    string base_mod = parts[0];
                    string disp_nm = parts[1];
                    string model_nm = parts[2];
                    // This is a substring test on the device model, and the first line that
                    // matches wins.
                    if (modelName.Contains(model_nm))
                    {
                        // The flag is set only when the fourth field is "o", in either case.
                        uploadMesh = parts[3].ToLower() == "o";
                        return true;
                    }
                }
            }
        }
        return false;
    }
} 
