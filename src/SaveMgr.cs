/*
 * Stores the shared player settings in one file under m_filePath. Save_CommonFile writes
 * GlobalMyInfo values as newline-separated "Key = value" lines, runs them through
 * Constants.Encrypt and writes them as one string. Load_CommonFile reads that string, runs it
 * through Constants.Encrypt and parses the lines back into GlobalMyInfo. IsExist_CommonFile tells
 * whether the file is there, and Delete removes it.
 */
using UnityEngine;
using System;
using System.IO;

public class SaveMgr
{
    const string m_fileName = "icon.2bmp";

    public string m_directoryPath;
    public string m_filePath;

    public SaveMgr()
    {
        ST<Util>.inst().SetFilePath(ref m_directoryPath, ref m_filePath);
    }

    public void Save_CommonFile() // 전체 공용파일에 대한 저장.
    {
        if (!System.IO.Directory.Exists(m_directoryPath))
            System.IO.Directory.CreateDirectory(m_directoryPath);        

        // FileMode.Create truncates an existing file, so each save replaces the whole previous
        // content.
        FileStream fs = new FileStream(m_filePath + m_fileName, FileMode.Create, FileAccess.Write);

        BinaryWriter bw = new BinaryWriter(fs);

        // Name
        string saveString = "Name" + " = " + GlobalMyInfo.m_NickName + "\n";

        // Bgm
        saveString += "Bgm" + " = " + GlobalMyInfo.mBgmOn + "\n";

        // Sound
        saveString += "Sound" + " = " + GlobalMyInfo.mSoundOn + "\n";

        // Vib
        saveString += "Vib" + " = " + GlobalMyInfo.mVibOn + "\n";

        // Joypot
        saveString += "Joypot" + " = " + GlobalMyInfo.mJoypotAlarmOn + "\n";

        // Dart
        saveString += "Dart" + " = " + GlobalMyInfo.mDartAlarmOn + "\n";

        // Friend
        saveString += "Friend" + " = " + GlobalMyInfo.mFriendAlarmOn + "\n";

        // Login IP
        saveString += "LoginIP" + " = " + GlobalMyInfo.m_LoginIP + "\n";

        // MemberNo
        saveString += "MemberNo" + " = " + GlobalMyInfo.m_MemberNo + "\n";

        // BinaryWriter.Write(string) adds a length prefix, which BinaryReader.ReadString in
        // Load_CommonFile relies on.
        bw.Write(Constants.Encrypt(saveString));
        bw.Close();
        fs.Close();
    }

    public void Load_CommonFile()
    {
        FileStream fs = new FileStream(m_filePath + m_fileName, FileMode.Open, FileAccess.Read);

        BinaryReader br = new BinaryReader(fs);

        string[] strArr = Constants.Encrypt(br.ReadString()).Split('\n');

        foreach (string str in strArr)
        {
            // Splits on spaces into at most three parts, so "Name = a b" gives Name, = and a b,
            // keeping the spaces in the value. The empty piece after the final newline gives one
            // empty part that matches no key, so tmp[2] is never read for it.
            string[] tmp = str.Split(new char[] { ' ' }, 3);
            if (tmp[0].Equals("Name"))
                GlobalMyInfo.m_NickName = tmp[2];
            if (tmp[0].Equals("Bgm"))
                GlobalMyInfo.mBgmOn = System.Convert.ToBoolean(tmp[2]);
            if (tmp[0].Equals("Sound"))
                GlobalMyInfo.mSoundOn = System.Convert.ToBoolean(tmp[2]);
            if (tmp[0].Equals("Vib"))
                GlobalMyInfo.mVibOn = System.Convert.ToBoolean(tmp[2]);
            if (tmp[0].Equals("Joypot"))
                GlobalMyInfo.mJoypotAlarmOn = System.Convert.ToBoolean(tmp[2]);
            if (tmp[0].Equals("Dart"))
                GlobalMyInfo.mDartAlarmOn = System.Convert.ToBoolean(tmp[2]);
            if (tmp[0].Equals("Friend"))
                GlobalMyInfo.mFriendAlarmOn = System.Convert.ToBoolean(tmp[2]);
            if (tmp[0].Equals("LoginIP"))
                GlobalMyInfo.m_LoginIP = tmp[2];
            if (tmp[0].Equals("MemberNo"))
                GlobalMyInfo.m_MemberNo = Convert.ToInt64( tmp[2] );
        }

        br.Close();
        fs.Close();
    }

    /// <summary>
    /// 공용 SAVE 파일의 존재유무 확인 -> 없으면 첫 인스톨, 처음으로 실행하는 겁니다^^.
    /// </summary>
    public bool IsExist_CommonFile()
    {
        bool bIsExist = false;

        // Load_CommonFile opens with FileMode.Open, which throws when the file is absent; this
        // check tells whether a load can find it.
        if (System.IO.File.Exists(m_filePath + m_fileName))
            bIsExist = true;

        return bIsExist;
    }

    public string GetSaveDirName()
    {
        return m_filePath + m_fileName;
    }

    public void Delete() // 멤버 번호 등록 실패시 로그인 정보를 초기화하기 위함.
    {
        string saveFileName = GetSaveDirName();

        try
        {
            System.IO.File.Delete(saveFileName);
        }
        catch (Exception e)
        {
            ST<Util>.inst().Log("delete exception : " + e.ToString());
        }
    }
}
