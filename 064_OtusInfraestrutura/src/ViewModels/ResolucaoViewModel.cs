/*
 * Holds layout settings that a view binds to: a size held as strings that may be numeric or
 * "auto", a grid cell with spans, a z order and a margin. The base type starts as a fixed 902 by
 * 616 panel at cell (1,1). Maximizar switches it to an auto-sized panel spanning three rows and
 * columns, and Restaurar switches it back. Each subclass sets its own starting layout in its
 * constructor and repeats it in Update, so Update returns to that start; only ResolucaoGrande
 * overrides Reset.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    #region Base
    /// <summary>
    /// The constructor, Update, Reset and Restaurar all apply the same layout here; only Maximizar
    /// differs.
    /// </summary>
    public class ResolucaoBase : BindableBase, IResolucao
    {
        public ResolucaoBase()
        {
            Margem = new Thickness(10);
            Altura = "616";
            Largura = "902";
            PosicaoZ = 1;            
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
        }

        public string Altura { get { return GetProperty(() => Altura); } set { SetProperty(() => Altura, value); } }
        public string Largura { get { return GetProperty(() => Largura); } set { SetProperty(() => Largura, value); } }
        public int PosicaoZ { get { return GetProperty(() => PosicaoZ); } set { SetProperty(() => PosicaoZ, value); } }
        public int ColunaSpan { get { return GetProperty(() => ColunaSpan); } set { SetProperty(() => ColunaSpan, value); } }
        public Thickness Margem { get { return GetProperty(() => Margem); } set { SetProperty(() => Margem, value); } }        
        public int LinhaSpan { get { return GetProperty(() => LinhaSpan); } set { SetProperty(() => LinhaSpan, value); } }
        public int Coluna { get { return GetProperty(() => Coluna); } set { SetProperty(() => Coluna, value); } }        
        public int Linha { get { return GetProperty(() => Linha); } set { SetProperty(() => Linha, value); } }
        
        #region Métodos Públicos

        /// <summary>
        /// Virtual so each subclass restores its own starting layout rather than the base one.
        /// </summary>
        public virtual void Update()
        {
            Altura = "616";
            Largura = "902";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
            Margem = new Thickness(10);
        }

        public virtual void Reset()
        {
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
        /// Maximizar and Restaurar are not virtual. Restaurar therefore returns even the auto-sized
        /// subclasses to the fixed 902 by 616 base size.
        /// </summary>
        public void Maximizar()
        {            
            PosicaoZ = 1;
            Largura = "auto";
            Altura = "auto";            
            Linha = 0;
            Coluna = 0;
            LinhaSpan = 3;
            ColunaSpan = 3;
            Margem = new Thickness(61, 36, 61, 58);
        }

        public void Restaurar()
        {            
            PosicaoZ = 1;
            Largura = "902";
            Altura = "616";            
            Linha = 1;
            Coluna = 1;
            LinhaSpan = 0;
            ColunaSpan = 0;
            Margem = new Thickness(10);
        }
        #endregion
    }
    #endregion

    #region Comum    
    /// <summary>
    /// Starts covering the three-by-three area from cell (0,0) with no margin and z order 5, above
    /// the default 1.
    /// </summary>
    public class ResolucaoGrande : ResolucaoBase
    {
        public ResolucaoGrande()
        {
            Linha = 0;
            Coluna = 0;
            LinhaSpan = 3;
            ColunaSpan = 3;
            PosicaoZ = 5;
            Largura = "auto";
            Altura = "auto";            
            Margem = new Thickness(0);
        }

        public override void Update()
        {
            Altura = "auto";
            Largura = "auto";
            PosicaoZ = 5;
            Coluna = 0;
            Linha = 0;
            ColunaSpan = 3;
            LinhaSpan = 3;
            Margem = new Thickness(0);
        }

        /// <summary>
        /// Reset does not return to the constructor layout: it keeps the auto size but moves to
        /// cell (1,1) with no spans, margin 10 and z order 1.
        /// </summary>
        public override void Reset()
        {
            Margem = new Thickness(10);
            Altura = "auto";
            Largura = "auto";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;            
        }
    }    
    #endregion

    #region Comum Tiles Desktop
    /// <summary>
    /// Starts auto-sized at cell (1,1) with margins of 150 on the sides and 50 top and bottom.
    /// Reset is inherited, so it brings back the fixed base size.
    /// </summary>
    public class ResolucaoTilesTrabalho : ResolucaoBase
    {        
        public ResolucaoTilesTrabalho()
        {            
            Margem = new Thickness(150, 50, 150, 50);
            Altura = "auto";
            Largura = "auto";
            PosicaoZ = 1;            
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;                        
        }

        public override void Update()
        {            
            Margem = new Thickness(150, 50, 150, 50);
            Altura = "auto";
            Largura = "auto";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
        }
    }
    #endregion

    #region Comum Total Trabalho
    /// <summary>
    /// Matches the base except that the size is auto. The inherited Reset brings back the fixed 902
    /// by 616 size.
    /// </summary>
    public class ResolucaoTotalTrabalho : ResolucaoBase
    {
        public ResolucaoTotalTrabalho()
        {
            Margem = new Thickness(10);
            Altura = "auto";
            Largura = "auto";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
        }

        public override void Update()
        {
            Margem = new Thickness(10);
            Altura = "auto";
            Largura = "auto";
            PosicaoZ = 1;
            Coluna = 1;
            Linha = 1;
            ColunaSpan = 0;
            LinhaSpan = 0;
        }
    }
    #endregion
}
