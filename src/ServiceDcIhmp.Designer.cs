using System.ComponentModel;

namespace ServiceDC
{
    public partial class ServiceDcIhmp
    {
        private IContainer components=null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		private void InitializeComponent()
		{
            this.CanShutdown=true;
            this.ServiceName = "ServiceDcIhmp";
        }
    }
}
