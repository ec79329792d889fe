using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace updater
{
    static class Program
    {
        /// <summary>
        /// 매개변수는 2개
        /// 매개변수[0] : 새 버전 URL
        /// 매개변수[1] : 기존 파일 경로
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // 매개변수가 2개가 아닐 시 종료
            if (args.Length != 2) return;

            // 웹 클라이언트 생성
            WebClient webClient = new WebClient();

            // 웹 클라이언트를 통해 다운로드 시도
            try
            {
                webClient.DownloadFile(args[0], Path.GetTempPath() + "\\Zoom_In.bin");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "업데이트 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 다운로드 완료 확인
            FileInfo fileInfo = new FileInfo(Path.GetTempPath() + "\\Zoom_In.bin");
            if (fileInfo.Exists == false)
            {
                MessageBox.Show("다운로드 실패", "업데이트 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // bin을 실행 파일로 변경
            Directory.Move(Path.GetTempPath() + "\\Zoom_In.bin", Path.GetTempPath() + "\\Zoom_In.exe");

            // 모든 모듈 프로세스 종료
            foreach (var process in Process.GetProcessesByName("Zoom_In"))
            {
                process.Kill();
                process.WaitForExit();
            }

            // 파일 삭제
            fileInfo = new FileInfo(args[1]);
            if (fileInfo.Exists)
                fileInfo.Delete();

            // 파일 다시 생성
            File.Move(Path.GetTempPath() + "\\Zoom_In.exe", args[1]); ;

            MessageBox.Show("업데이트를 완료하였습니다", "Zoom In", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Process.Start(args[1]);
        }
    }
}
