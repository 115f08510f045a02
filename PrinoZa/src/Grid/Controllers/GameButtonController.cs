/*
 * Button binding that also hides the view when there is no model. The base Bind leaves a view
 * without a model unchanged.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
  public class GameButtonController : ButtonController 
  {
      public override Type ViewType
      {
          get { return typeof(ButtonItem); }
      }

      protected override void Bind()
      {
          base.Bind();
          // Visibility is reset on every bind, so a reused view reappears once it gets a model
          // again.
          if (View != null)
          View.Visible = Model != null;
      }
  }
}
