extern alias Installer;
using System;
using System.IO;
using Xunit;

namespace MELSALIO.Tests
{
	public class CodecInstallerTests
	{
		[Fact]
		public void Smoke()
		{
			Assert.Equal(@"CLSID\{x}\InprocServer32", new Installer::MELSALIO.Classes.MediaCodecs.CodecFileAx { CLSID = "{x}" }.KeyInprocServer);
		}
	}
}
