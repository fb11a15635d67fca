using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Otus.Modulo.PedidosIfood.Behaviors
{
    /// <summary>
    /// Permite arrastar um pedido entre colunas do quadro. Ao soltar sobre outra coluna, o comando
    /// recebe o item arrastado e a coluna de destino.
    /// <para>
    /// Como o arraste precisa acontecer em uma unica CONTINUACAO de mouse (o usuario ainda esta
    /// segurando o botao), o comando so e executado depois do encerramento do arraste.
    /// </para>
    /// </summary>
    public class ArrastarEntreColunasBehavior : Behavior<ListView>
    {
        /// <summary>
        /// Formato de arraste exclusivo, para nao confundir o pedido com qualquer texto arrastado para
        /// dentro do quadro.
        /// </summary>
        private static readonly string Formato = typeof(ArrasteEntreColunas).FullName;

        /// <summary>
        /// Bound by the view to the command that moves the order; PodeMover asks its CanExecute
        /// both while hovering and on drop, so a null command makes every column refuse the drop.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(ArrastarEntreColunasBehavior));

        /// <summary>
        /// When false, a press never records a source item, so no drag can start; defaults to true.
        /// </summary>
        public static readonly DependencyProperty HabilitadoProperty = DependencyProperty.Register(
            "Habilitado",
            typeof(bool),
            typeof(ArrastarEntreColunasBehavior),
            new PropertyMetadata(true));

        private Point? _pontoInicial;
        private ListViewItem _itemOrigem;

        /// <summary>
        /// Guarda o ultimo arraste concluido. O comando so roda no Dispatcher, depois de o arraste em
        /// si encerrar, para o processamento acontecer fora do processo do Drag&amp;Drop.
        /// </summary>
        private ArrasteEntreColunas _arrastePendente;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool Habilitado
        {
            get { return (bool)GetValue(HabilitadoProperty); }
            set { SetValue(HabilitadoProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.AllowDrop = true;
            AssociatedObject.PreviewMouseLeftButtonDown += AoPressionarMouse;
            AssociatedObject.PreviewMouseLeftButtonUp += AoLiberarMouse;
            AssociatedObject.PreviewMouseMove += AoMoverMouse;
            AssociatedObject.DragOver += AoArrastarSobre;
            AssociatedObject.Drop += AoSoltar;
            AssociatedObject.GiveFeedback += AoDarRetorno;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= AoPressionarMouse;
            AssociatedObject.PreviewMouseLeftButtonUp -= AoLiberarMouse;
            AssociatedObject.PreviewMouseMove -= AoMoverMouse;
            AssociatedObject.DragOver -= AoArrastarSobre;
            AssociatedObject.Drop -= AoSoltar;
            AssociatedObject.GiveFeedback -= AoDarRetorno;

            base.OnDetaching();
        }

        private void AoPressionarMouse(object sender, MouseButtonEventArgs e)
        {
            var origem = e.OriginalSource as DependencyObject;

            // Nao inicia o arraste quando o clique foi em um botao (ex.: acao rapida).
            _itemOrigem = Habilitado && Ancestral<ButtonBase>(origem) == null
                ? Ancestral<ListViewItem>(origem)
                : null;
            // The start point is kept only when a source item exists, so AoMoverMouse can check
            // both fields together.
            _pontoInicial = _itemOrigem != null
                ? (Point?)e.GetPosition(AssociatedObject)
                : null;

            if (_itemOrigem == null)
            {
                return;
            }

            // Le a escala do monitor agora, no toque do mouse, e nao no GiveFeedback: a janela pode
            // mover de monitor enquanto o usuario segura o botao, e a leitura tardia usaria a escala
            // errada.
            _escala = ObterEscala();
            AssociatedObject.Cursor = CursoresArraste.Segurando(_escala);
            AssociatedObject.ForceCursor = true;
        }

        private void AoLiberarMouse(object sender, MouseButtonEventArgs e)
        {
            Limpar();
        }

        private void AoMoverMouse(object sender, MouseEventArgs e)
        {
            // Moves with no pressed item, or after Limpar, are ignored.
            if (_itemOrigem == null || !_pontoInicial.HasValue)
            {
                return;
            }

            // The button was released outside the list, where PreviewMouseLeftButtonUp never
            // fired, so the pressed state is dropped here.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                Limpar();
                return;
            }

            var deslocamento = e.GetPosition(AssociatedObject) - _pontoInicial.Value;

            // The drag starts only after the pointer passes the system threshold on either axis,
            // so a plain click on a card never starts one.
            if (Math.Abs(deslocamento.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(deslocamento.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            // Guarda o que precisa antes de DoDragDrop, que so retorna ao fim do arraste.
            var origem = _itemOrigem;
            // Limpar runs before DoDragDrop so a second PreviewMouseMove during the modal drag
            // loop cannot start a nested drag.
            Limpar();

            // Cleared so a drop left over from an earlier drag cannot run the command again.
            _arrastePendente = null;

            // DoDragDrop usa o efeito Move para o cursor de arraste do Windows indicar "mover" e nao
            // "copiar".
            DragDrop.DoDragDrop(origem, new DataObject(Formato, origem.Content), DragDropEffects.Move);

            // Read once DoDragDrop has returned; AoSoltar fills this only when the drop landed on
            // a valid column of this same list.
            var arraste = _arrastePendente;
            _arrastePendente = null;

            if (arraste == null)
            {
                return;
            }

            // Adia o comando: ele dispara o processamento do pedido, que nao pode rodar de dentro do
            // proprio arraste.
            AssociatedObject.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new Action(() =>
                {
                    // CanExecute is asked again because the state can change between the drop and
                    // this later Background-priority run.
                    if (Command != null && Command.CanExecute(arraste))
                    {
                        Command.Execute(arraste);
                    }
                }));
        }

        private void AoArrastarSobre(object sender, DragEventArgs e)
        {
            // Setting None here makes AoDarRetorno show the blocked cursor over places where the
            // order cannot be dropped.
            e.Effects = PodeMover(ObterArraste(e)) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void AoSoltar(object sender, DragEventArgs e)
        {
            var arraste = ObterArraste(e);

            if (PodeMover(arraste))
            {
                // Only stored here; the command runs in AoMoverMouse after DoDragDrop returns.
                _arrastePendente = arraste;
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void AoDarRetorno(object sender, GiveFeedbackEventArgs e)
        {
            // Turns off the system drag cursors so the cursors drawn at the scale read on
            // mouse-down are used instead.
            e.UseDefaultCursors = false;
            // Ao pairar fora de uma coluna o cursor vira "nao", explicando por que o pedido nao pode
            // ser solto ali. Sobre uma coluna valida continua a mao sustentando o pedido.
            Mouse.SetCursor(e.Effects == DragDropEffects.None
                ? CursoresArraste.Bloqueado(_escala)
                : CursoresArraste.Segurando(_escala));
            e.Handled = true;
        }

        private bool PodeMover(ArrasteEntreColunas arraste)
        {
            return arraste != null && Command != null && Command.CanExecute(arraste);
        }

        private void Limpar()
        {
            _itemOrigem = null;
            _pontoInicial = null;
            // ClearValue returns Cursor and ForceCursor to whatever the style or other bindings
            // set, rather than pinning a local value.
            AssociatedObject.ClearValue(FrameworkElement.CursorProperty);
            AssociatedObject.ClearValue(FrameworkElement.ForceCursorProperty);
        }

        /// <summary>
        /// Starts at 1 (100%) until the first press reads the real monitor scale.
        /// </summary>
        private double _escala = 1;

        /// <summary>
        /// Fator do monitor onde o quadro esta, para o cursor customizado acompanhar a escala do
        /// Windows em telas de alta resolucao.
        /// </summary>
        private double ObterEscala()
        {
            // Falls back to 1 when the list is not yet in a window (no PresentationSource), e.g.
            // before it is loaded.
            return PresentationSource.FromVisual(AssociatedObject)
                ?.CompositionTarget
                ?.TransformToDevice.M11 ?? 1;
        }

        private ArrasteEntreColunas ObterArraste(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(Formato))
            {
                return null;
            }

            var coluna = ObterColuna(e);

            // A negative column means the pointer is outside every column, so the drop is refused.
            return coluna < 0
                ? null
                : new ArrasteEntreColunas(e.Data.GetData(Formato), coluna);
        }

        /// <summary>
        /// Descobre, pela posicao do cursor, em qual coluna do grupo o pedido foi solto. Usa o painel
        /// de itens do grupo, que define como os itens se distribuem nas colunas.
        /// </summary>
        private int ObterColuna(DragEventArgs e)
        {
            var painel = PainelDasColunas();

            if (painel == null)
            {
                return -1;
            }

            var x = e.GetPosition(painel).X;

            // Left of the panel; the loop below would otherwise send it to column 0.
            if (x < 0)
            {
                return -1;
            }

            var limite = 0d;

            for (var indice = 0; indice < painel.ColumnDefinitions.Count; indice++)
            {
                // Column edges add up left to right; with widths 200, 200, 200, x = 250 falls in
                // column 1.
                limite += painel.ColumnDefinitions[indice].ActualWidth;

                if (x < limite)
                {
                    return indice;
                }
            }

            // Past the last column, or a panel with no column widths yet.
            return -1;
        }

        private Grid PainelDasColunas()
        {
            var fila = new System.Collections.Generic.Queue<DependencyObject>();
            fila.Enqueue(AssociatedObject);

            while (fila.Count > 0)
            {
                var elemento = fila.Dequeue();

                // Breadth-first search finds the nearest items host with columns, not a Grid
                // inside an item template.
                if (elemento is Grid grid && grid.IsItemsHost && grid.ColumnDefinitions.Count > 0)
                {
                    return grid;
                }

                for (var i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(elemento); i++)
                {
                    fila.Enqueue(System.Windows.Media.VisualTreeHelper.GetChild(elemento, i));
                }
            }

            return null;
        }

        private static T Ancestral<T>(DependencyObject elemento) where T : DependencyObject
        {
            while (elemento != null && !(elemento is T))
            {
                // Uses the logical parent for non-visual elements such as a Run inside text, which
                // VisualTreeHelper.GetParent does not accept.
                elemento = elemento is System.Windows.Media.Visual
                    ? System.Windows.Media.VisualTreeHelper.GetParent(elemento)
                    : LogicalTreeHelper.GetParent(elemento);
            }

            return elemento as T;
        }
    }

    /// <summary>
    /// Resultado de um arraste: o item movido e a coluna onde foi solto.
    /// </summary>
    public class ArrasteEntreColunas
    {
        public ArrasteEntreColunas(object item, int colunaDestino)
        {
            Item = item;
            ColunaDestino = colunaDestino;
        }

        public object Item { get; }

        public int ColunaDestino { get; }
    }
}
