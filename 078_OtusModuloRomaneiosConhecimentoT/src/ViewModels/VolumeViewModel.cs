/*
 * Holds the input fields for a single volume while it is being entered, before AdicionarVolume
 * copies them into a VolumeDto. It derives from DevExpress BindableBase, so each setter stores its
 * value in the base and raises a change notification for bound controls.
 */
namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    using DevExpress.Mvvm;

    public class VolumeViewModel : BindableBase
    {
        /// <summary>
        /// A fresh instance starts with Quantidade and both weights at zero and the three string
        /// fields at null.
        /// </summary>
        public int Quantidade
        {
            get
            {
                return this.GetProperty(() => this.Quantidade);
            }

            set
            {
                this.SetProperty(() => this.Quantidade, value);
            }
        }

        public string Especie
        {
            get
            {
                return this.GetProperty(() => this.Especie);
            }

            set
            {
                this.SetProperty(() => this.Especie, value);
            }
        }

        public string Marca
        {
            get
            {
                return this.GetProperty(() => this.Marca);
            }

            set
            {
                this.SetProperty(() => this.Marca, value);
            }
        }

        public string Numeracao
        {
            get
            {
                return this.GetProperty(() => this.Numeracao);
            }

            set
            {
                this.SetProperty(() => this.Numeracao, value);
            }
        }

        /// <summary>
        /// No range or ordering between net and gross weight is enforced here; both are copied
        /// unchanged.
        /// </summary>
        public decimal PesoLiquido
        {
            get
            {
                return this.GetProperty(() => this.PesoLiquido);
            }

            set
            {
                this.SetProperty(() => this.PesoLiquido, value);
            }
        }

        public decimal PesoBruto
        {
            get
            {
                return this.GetProperty(() => this.PesoBruto);
            }

            set
            {
                this.SetProperty(() => this.PesoBruto, value);
            }
        }
    }
}
