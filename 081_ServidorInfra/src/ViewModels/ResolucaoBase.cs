/*
 * Bindable layout settings for a view: height and width as text, a z-order, a grid row and column
 * with their spans, and a margin. Each value raises change notifications through DevExpress
 * BindableBase. The constructor, Update and Reset all apply the same default layout.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Servidor.Infra.ViewModels {
    public class ResolucaoBase : BindableBase, IResolucao {
        public ResolucaoBase() {
            // Defaults: a margin of 10 on every side, height 616 and width 902, z-order 1, row 1
            // and column 1, and both spans 0.
            Margem = new Thickness(10);
            Altura = "616";
            Largura = "902";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
        }   

        /// <summary>
        /// Height and width are stored as strings, so bindings receive text such as "616".
        /// </summary>
        public string Altura {
            // GetProperty and SetProperty store the value under the property named in the lambda;
            // SetProperty raises a notification only when the value changes.
            get { return GetProperty(() => Altura); }
            set { SetProperty(() => Altura, value); }
        }

        public string Largura {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }

        public int PosicaoZ {
            get { return GetProperty(() => PosicaoZ); }
            set { SetProperty(() => PosicaoZ, value); }
        }

        public int ColunaSpan {
            get { return GetProperty(() => ColunaSpan); }
            set { SetProperty(() => ColunaSpan, value); }
        }

        public Thickness Margem {
            get { return GetProperty(() => Margem); }
            set { SetProperty(() => Margem, value); }
        }

        public int LinhaSpan {
            get { return GetProperty(() => LinhaSpan); }
            set { SetProperty(() => LinhaSpan, value); }
        }

        public int Coluna {
            get { return GetProperty(() => Coluna); }
            set { SetProperty(() => Coluna, value); }
        }

        public int Linha {
            get { return GetProperty(() => Linha); }
            set { SetProperty(() => Linha, value); }
        }

        /// <summary>
        /// Virtual, so a derived class can apply its own layout; the base version only restores the
        /// constructor defaults.
        /// </summary>
        public virtual void Update() {
            Altura = "616";
            Largura = "902";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
            Margem = new Thickness(10);
        }

        /// <summary>
        /// Not virtual, so an override of Update in a derived class does not change it; it always
        /// restores the base defaults.
        /// </summary>
        public void Reset() {
            Altura = "616";
            Largura = "902";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
            Margem = new Thickness(10);
        }
    }
}
